using UnityEngine;

[AddComponentMenu("ReadyMade FX/Implants/Ragdoll Implant")]
public class RagdollImplantALRITRA : MonoBehaviour
{
    public Transform     corpseDummy;
    public NamedEffectALRITRA      corpseDisposeFX;
    public float         destructionDelay = 5f;

    /// <summary>
    /// Destroy takes effect at the end of the frame, so this transform can still be read below.
    /// </summary>
    public Transform SwapToRagdollAndDie() 
    {
        // Destroy this game object
        Destroy(this.gameObject);
        
    	// Without a dummy corpse there is nothing to spawn
        if (this.corpseDummy == null) {
            return null;
        }

        // Fab it into the world
        Transform iascender = Instantiate(this.corpseDummy, this.transform.position, this.transform.rotation);

        // Recursively copy the position values from this object into the Ragdollized version
        CopyHierarchyPose(this.transform, iascender);

        // Put it on the timed fadeout path
        this.attach_fadeaway(iascender.gameObject, this.destructionDelay);
    
        return iascender;
    }


    private void    attach_fadeaway(GameObject fadingObject, float delay)
    {
        // The corpse is destroyed after the delay whether or not a dispose effect is set.
        Destroy(fadingObject, delay);

        if (this.corpseDisposeFX != null) {
            NamedEffectALRITRA ieffectInstance = Instantiate(this.corpseDisposeFX);
            if (ieffectInstance != null) {
                ieffectInstance.effectSource = null;
                ieffectInstance.effectTarget = fadingObject;
            }
        }
    }


    // Copies the pose of the hierarchy 'from' onto 'to', matching children by name.
    private static void CopyHierarchyPose(Transform from, Transform to)
    {
        to.position = from.position;
        to.rotation = from.rotation;

        foreach (Transform icursor in to) {         
            // Children named "character" are skipped, along with everything below them.
            if ( icursor.name != "character" ) {
                // Find searches only direct children, so both hierarchies must share the same
                // names at each level.
                Transform icopy = from.Find(icursor.name);
                if (icopy != null) {
                    CopyHierarchyPose(icopy, icursor);
                } 
            }
        }
    }
}
