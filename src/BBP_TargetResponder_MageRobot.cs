/*
 * Supplies per-foot footstep data to an effect system for a mage robot character. When the effect
 * asks for "Left Foot" or "Right Foot", the footstep settings for that foot are copied into a new
 * extended constraint data object. The foot anchor is looked up in the implant's hierarchy, and
 * the angle offset is turned into a rotation, on every request. The responder accepts a character
 * only while no effect of its name is active on it.
 */
using UnityEngine;

/// <summary>
/// Triggered when a sorcerer targets another with Stellar Footsteps.
/// </summary>
[AddComponentMenu( "" )]
public class BBP_TargetResponder_MageRobot : MageRobotResponderBase
{
    #region Public Instance Types


    [System.Serializable]
    public class FootstepProperties
    {
        /// <summary>
        /// Not serialized, so the inspector never sets it; GetExtendedConstraintData finds the
        /// anchor itself and never reads this field.
        /// </summary>
        [System.NonSerialized]
        public Transform footAnchor;

        public BBP_StepFX footstepFX;
        public Vector3 footPositionOffset;
        public Vector3 footAnglesOffset;

        /// <summary>
        /// Not serialized; GetExtendedConstraintData builds the rotation from footAnglesOffset with
        /// Quaternion.Euler on each call instead of reading this field.
        /// </summary>
        [System.NonSerialized]
        public Quaternion footRotationOffset;
    }

    #endregion Public Instance Types


    #region Public Instance Fields

    public FootstepProperties leftFootProperties;
    public FootstepProperties rightFootProperties;
    
    #endregion Public Instance Fields


    #region Overrides of EffectResponderALRITRA

    public override bool IsValidEffectResponder( EffectResponderImplantALRITRA implant, GameObject target )
    {
        // True only at a count of zero, so a second copy of the same effect on this character is
        // refused.
        return implant.GetActiveEffectCountByName( effectName ) == 0;
    }


    public override Object GetExtendedConstraintData( EffectResponderImplantALRITRA implant, string constraintName )
    {
        BasicBootprints.ExtendedConstraintData extendedData = null;

        switch ( constraintName ) {
            case "Left Foot":
                extendedData = new BasicBootprints.ExtendedConstraintData();
                extendedData.footstepFX = leftFootProperties.footstepFX;
                // transform.Find returns null when the path is missing, so footAnchor can come
                // back null.
                extendedData.footAnchor = implant.transform.Find( HierarchyPath.LeftFootToe );
                extendedData.footPositionOffset = leftFootProperties.footPositionOffset;
                // Euler angles in degrees, for example (0, 90, 0), become the quaternion handed to
                // the effect.
                extendedData.footRotationOffset = Quaternion.Euler( leftFootProperties.footAnglesOffset );
                break;
                
            case "Right Foot":
                extendedData = new BasicBootprints.ExtendedConstraintData();
                extendedData.footstepFX = rightFootProperties.footstepFX;
                extendedData.footAnchor = implant.transform.Find( HierarchyPath.RightFootToe );
                extendedData.footPositionOffset = rightFootProperties.footPositionOffset;
                extendedData.footRotationOffset = Quaternion.Euler( rightFootProperties.footAnglesOffset );
                break;
        }

        // Any other constraint name leaves extendedData null, and null is returned.
        return extendedData;
    }

    #endregion Overrides of EffectResponderALRITRA
}
