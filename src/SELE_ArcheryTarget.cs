using UnityEngine;


/// <summary>
/// Responsible for keeping the textured mesh attached to the Selectron's constraint (i.e. FX_Center).
/// </summary>
[AddComponentMenu( "" )]
public class SELE_ArcheryTarget : MeshALRITRA
{
    #region Private Instance Fields

    protected SelectronGroupALRITRA owner;
    protected Transform centerMount;

    #endregion Private Instance Fields
    

    #region Overrides of ModPackCoreALRITRA

    public override void OnAwake()
    {
        base.OnAwake();

        // The owner sits two levels up, so this object needs a parent and a grandparent.
        owner = transform.parent.parent.GetComponent<SelectronGroupALRITRA>();
    }


    protected override bool PreLaunchCheck()
    {
        centerMount = ( owner != null ) ? owner.centerMountPoint : null;

        // Launch requires the owner, its selectron and its centre mount point.
        return owner != null && owner.selectron != null && owner.centerMountPoint != null && base.PreLaunchCheck();
    }


    public override void OnUpdate()
    {
        // Self-destructs once the owner or its mount disappears.
        if ( owner == null || owner.centerMountPoint == null ) {
            Destroy( gameObject );
            return;
        }
        // keep the target net's origin at the mount point,
        // relative to the parent...
        transform.parent.position = owner.centerMountPoint.position;
        transform.parent.rotation = owner.centerMountPoint.rotation;
        
    }

    #endregion Overrides of ModPackCoreALRITRA
}
