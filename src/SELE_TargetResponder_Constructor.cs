/*
 * Tells a Steamy Elements effect where to attach on a constructor character and how much to scale
 * it. "Anchor" and "CenterAnchor" map to hierarchy paths under the implant, and other names give
 * null. When the parameter object is SELE_Parameters, its global scale is multiplied by
 * scaleModifier.
 */
using UnityEngine;


/// <summary>
/// Triggered when a SpellCaster_Constructor targets a character with Steamy Elements.
/// </summary>
[AddComponentMenu( "" )]
public class SELE_TargetResponder_Constructor : ConstructorResponderBase
{
    #region Public Instance Fields

    public float scaleModifier = 1f;

    #endregion Public Instance Fields

    
    # region Overrides of EffectResponderALRITRA

    public override Transform GetConstraintTransform( EffectResponderImplantALRITRA implant, string constraintName )
    {
        switch ( constraintName ) {
            case "Anchor":
                return implant.transform.Find( HierarchyPath.BaseAnchor );
            case "CenterAnchor":
                return implant.transform.Find( HierarchyPath.CenterAnchor );
            default:
                return null;
        }
    }


    public override bool ModifyEffectParameters( EffectResponderImplantALRITRA implant, System.Object paramObject )
    {
        BasicSelectronALRITRA.SELE_Parameters globalParams = paramObject as BasicSelectronALRITRA.SELE_Parameters;

        if ( globalParams != null ) {
            // Modifiers at or below 0.001 are ignored; otherwise a global scale of 1 with modifier
            // 0.5 becomes 0.5.
            if ( scaleModifier > 0.001f ) {
                globalParams.globalScale *= scaleModifier;
            }
            return true;
        }

        // False means the object was some other type and was left untouched.
        return false;
    }

    #endregion Overrides of EffectResponderALRITRA
}
