/*
 * A target responder for the selectron effect on any character. It accepts a character only while
 * no effect of its name is active there. It multiplies the effect's global scale by scaleModifier
 * when the parameters are SELE_Parameters.
 */
using UnityEngine;


/// <summary>
/// Triggered when an archery target is pinned on a target character.
/// </summary>
[AddComponentMenu( "" )]
public class SELE_TargetResponder_Generic : EffectResponderALRITRA
{
    #region Public Instance Fields

    public float scaleModifier = 1f;

    #endregion Public Instance Fields


    #region Overrides of EffectResponderALRITRA

    public override bool IsValidEffectResponder( EffectResponderImplantALRITRA implant, GameObject target )
    {
        // Returns false once one copy is active, so the same effect does not stack on a target.
        return implant.GetActiveEffectCountByName( effectName ) == 0;
    }


    public override bool ModifyEffectParameters( EffectResponderImplantALRITRA implant, System.Object paramObject )
    {
        BasicSelectronALRITRA.SELE_Parameters globalParams = paramObject as BasicSelectronALRITRA.SELE_Parameters;

        if ( globalParams != null ) {
            if ( scaleModifier > 0.001f ) {
                // The 0.001 threshold means zero or negative modifiers are never applied.
                globalParams.globalScale *= scaleModifier;
            }

            return true;
        }

        return false;
    }

    #endregion Overrides of EffectResponderALRITRA
}
