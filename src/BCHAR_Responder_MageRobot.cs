/*
 * Maps the constraint names an effect asks for to transforms found by path under the mage robot
 * implant. Any name not listed gets null.
 */
using UnityEngine;


/// <summary>
/// Triggered when a sorcerer wears Bootprints of the Iron Golem.
/// </summary>
[AddComponentMenu( "" )]
public class BCHAR_Responder_MageRobot : MageRobotResponderBase
{
    #region Overrides of EffectResponderALRITRA

    public override Transform GetConstraintTransform( EffectResponderImplantALRITRA implant, string constraintName )
    {
        // Each case runs transform.Find on every call. A path missing from the hierarchy also
        // yields null, just like an unknown name.
        switch ( constraintName ) {
            case "Base Anchor":
                return implant.transform.Find( HierarchyPath.BaseAnchor );

            case "Left Hand Mount":
                return implant.transform.Find( HierarchyPath.LeftHandMount );

            case "Right Hand Mount":
                return implant.transform.Find( HierarchyPath.RightHandMount );

            case "Left Foot Anchor":
                return implant.transform.Find( HierarchyPath.LeftFoot );

            case "Right Foot Anchor":
                return implant.transform.Find( HierarchyPath.RightFoot );

            case "Mid Body Anchor":
                return implant.transform.Find( HierarchyPath.MidBody );

            default:
                return null;
        }
    }

    #endregion Overrides of EffectResponderALRITRA
}
