/*
 * An abstract base for components that spawn an impact effect. A subclass picks an effect group
 * prefab for the hit, and SpawnEjectaEffect instantiates it at the contact point, rotated so its
 * up axis follows the surface normal, and initializes it with this component as its root. As a
 * root, the base reports no target, this object as the source, and no swappable materials unless
 * overridden.
 */
using UnityEngine;

public abstract class EjectaImplantBaseALRITRA : MonoBehaviour, IEffectRootALRITRA
{
    public string ejectaNamePrefix  = string.Empty;
    public bool hideEjectaEffects   = true;

    /// <summary>
    /// Returning null means this hit produces no effect, and SpawnEjectaEffect then returns false.
    /// </summary>
    public abstract EffectGroupALRITRA GetEjectaEffect(Vector3 position, Vector3 normal, Vector3 impactVelocity, GameObject otherObject);
    
    public bool SpawnEjectaEffect(Vector3 position, Vector3 normal, Vector3 impactVelocity, GameObject otherObject)
    {
        EffectGroupALRITRA ieffectGroup = GetEjectaEffect(position, normal, impactVelocity, otherObject);

        if (ieffectGroup == null) {
            return false;
        }
        // The prefab's up axis is turned onto the normal; a normal of (0,0,1), for example, points
        // it along +Z.
        Quaternion irotation = Quaternion.FromToRotation(Vector3.up, normal);

        EffectGroupALRITRA iinstance = Instantiate(ieffectGroup, position, irotation);

        if (iinstance != null ) {
            // An empty prefix gives the instance the name "Unknown (ejecta)".
            if (string.IsNullOrEmpty(this.ejectaNamePrefix)) {
                iinstance.InitEffectGroupInstance(this, "Unknown (ejecta)", this.hideEjectaEffects);
            } else {
                iinstance.InitEffectGroupInstance(this, this.ejectaNamePrefix + " (ejecta)", this.hideEjectaEffects);
            }
        }
        return iinstance != null;
    }

    public virtual SwappableMaterialImplantALRITRA[] GetSwappableMaterials(string actorString, string categoryString)   
    {
        return null;
    }

    public virtual GameObject GetEffectTarget()
    {
        return null;
    }

    public virtual GameObject GetEffectSource()
    {
        return this.gameObject;
    }
}
