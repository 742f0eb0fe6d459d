/*
 * A zodiac projector that sizes itself from the selectron group on its parent. It launches only
 * when that owner exists and has projectorZodiacs set. It then multiplies the projector's
 * orthographic size by the owner's globalScale.
 */
using UnityEngine;


/// <summary>
/// Responsible for keep the zodiac projector at the correct scale.
/// </summary>
[AddComponentMenu( "" )]
public class SELE_RevealZodiac : ZodiacProjectorALRITRA
{
    #region Private Instance Fields

    protected SelectronGroupALRITRA owner;

    #endregion Private Instance Fields


    #region Overrides of NamedEffectALRITRA

    public override void OnAwake()
    {
        base.OnAwake();

        owner = transform.parent.GetComponent<SelectronGroupALRITRA>();
    }


    protected override bool PreLaunchCheck()
    {
        return owner != null && owner.projectorZodiacs && base.PreLaunchCheck();
    }


    protected override void InitParameters()
    {
        // Multiplies rather than assigns: a size of 2 with globalScale 1.5 becomes 3.
        projector.orthographicSize *= owner.globalScale;
    }

    #endregion Overrides of NamedEffectALRITRA
}
