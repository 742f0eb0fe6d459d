/*
 * On a collision where either body carries an ejecta component, averages the contact points and
 * normals and asks each such component to spawn its effect, passing along the other object.
 */
using UnityEngine;

[AddComponentMenu("ReadyMade FX/Implants/Meteorite Implant (ejecta)")]
public class MeteoriteImplantALRITRA : MonoBehaviour
{
    void OnCollisionEnter(Collision hit) 
    {
        EjectaImplantBaseALRITRA myJam    = this.gameObject.GetComponent<EjectaImplantBaseALRITRA>();
        EjectaImplantBaseALRITRA hersJam  = hit.gameObject.GetComponent<EjectaImplantBaseALRITRA>();

        if (myJam == null && hersJam == null) {
            return;
        }

        Vector3 ihitloc  = Vector3.zero;
        Vector3 ihitnorm = Vector3.zero;

        for (int i = 0; i < hit.contacts.Length; i++) {
            ihitloc  += hit.contacts[i].point;
            ihitnorm += hit.contacts[i].normal;
        }
        // For example, two contacts at (0,0,0) and (2,0,0) give (1,0,0). The normal sum is divided
        // the same way but is not renormalized.
        ihitloc  /= (float)hit.contacts.Length;
        ihitnorm /= (float)hit.contacts.Length;

        if (myJam != null) {
            myJam.SpawnEjectaEffect(ihitloc, ihitnorm, hit.relativeVelocity, hit.gameObject);
        }
        if (hersJam != null) {
            hersJam.SpawnEjectaEffect(ihitloc, ihitnorm, hit.relativeVelocity, this.gameObject);
        }
    }
}
