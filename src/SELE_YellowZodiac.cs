/*
 * A zodiac projector scaled by the selectron group on its parent. It launches only when that group
 * exists and enables projectorZodiacs. It multiplies the orthographic size by the group's
 * globalScale.
 */
using UnityEngine;


/// <summary>
/// Responsible for keep the zodiac projector at the correct scale.
/// </summary>
[AddComponentMenu( "" )]
public class SELE_YellowZodiac : ZodiacProjectorALRITRA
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
        // The size is multiplied into the current value, so a size of 4 with globalScale 0.5
        // becomes 2.
        projector.orthographicSize *= owner.globalScale;
    }

    #endregion Overrides of NamedEffectALRITRA
}
