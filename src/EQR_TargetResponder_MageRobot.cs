/*
 * Adjusts Earthquake Romp for a mage robot victim and names the transforms the effect attaches to.
 * ModifyEffectParameters multiplies the global scale by scaleModifier and overwrites the vocal
 * pitch and grunting. It reports whether the parameter object was the expected type.
 */
using UnityEngine;


/// <summary>
/// Triggered when a sorcerer casts Earthquake Romp at a victim.
/// </summary>
[AddComponentMenu( "" )]
public class EQR_TargetResponder_MageRobot : MageRobotResponderBase
{
    #region Public Instance Fields

    public float scaleModifier = 1f;
    public float vocalPitch = 1f;
    public bool grunting = true;

    #endregion Public Instance Fields


    #region Overrides of EffectResponderALRITRA

    public override Transform GetConstraintTransform( EffectResponderImplantALRITRA implant, string constraintName )
    {
        switch ( constraintName ) {
            case "Left Foot Anchor":
                return implant.transform.Find( HierarchyPath.LeftFoot );

            case "Right Foot Anchor":
                return implant.transform.Find( HierarchyPath.RightFoot );

            case "Landing Anchor":
                return implant.transform;

            default:
                return null;
        }
    }


    public override bool ModifyEffectParameters( EffectResponderImplantALRITRA implant, System.Object paramObject )
    {
        EarthquakeRomp.EQR_Parameters globalParams = paramObject as EarthquakeRomp.EQR_Parameters;

        if ( globalParams != null ) {
            // Modifiers at or below 0.001 leave the scale unchanged; otherwise globalScale 2 with
            // modifier 1.5 becomes 3.
            if ( scaleModifier > 0.001f ) {
                globalParams.globalScale *= scaleModifier;
            }

            // Unlike the scale, these values replace the incoming ones instead of being combined
            // with them.
            globalParams.vocalPitch = vocalPitch;
            globalParams.grunting = grunting;

            return true;
        }

        // False tells the caller the object was not EQR_Parameters and nothing changed.
        return false;
    }


    public override void BeginEffectResponse( EffectResponderImplantALRITRA implant, GameObject target, GameObject effect )
    {
        // Only logs; the base implementation is not called.
        Debug.LogWarning( "BeginEffectResponse" );
    }

    #endregion Overrides of EffectResponderALRITRA
}
