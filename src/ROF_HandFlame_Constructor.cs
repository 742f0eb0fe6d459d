/*
 * A particle effect that follows the right hand mount of its parent casting-effect group. OnAwake
 * takes the owner from the parent transform. PreLaunchCheck refuses to launch without an owner,
 * which lets OnUpdate read the owner's mount every update.
 */
using UnityEngine;


/// <summary>
/// Custom behavior for hand flame effects used in ROF_CastingResponder_Constructor.
/// </summary>
[AddComponentMenu( "" )]
public class ROF_HandFlame_Constructor : ParticleSystemALRITRA
{
    # region Private Instance Fields

    protected ROF_CastingFX_Constructor owner;

    # endregion Private Instance Fields

    #region Overrides of ModPackCoreALRITRA

    public override void OnAwake()
    {
        base.OnAwake();

        if ( transform.parent != null ) {
            owner = transform.parent.GetComponent<ROF_CastingFX_Constructor>();
        }
    }


    protected override bool PreLaunchCheck()
    {
        return owner != null && base.PreLaunchCheck();
    }


    public override void OnUpdate()
    {
        // Only the position follows the hand; rotation is left as it is.
        transform.position = owner.rightHandMount.position;
    }

    #endregion Overrides of ModPackCoreALRITRA
}
