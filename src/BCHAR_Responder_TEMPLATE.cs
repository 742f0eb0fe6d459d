/*
 * Resolves named constraint points on a character implant to bones of its Bip001 rig. Each of six
 * fixed constraint names maps to a slash-separated path in HierarchyPath, which is looked up with
 * Transform.Find under the implant's own transform.
 */
using UnityEngine;

[AddComponentMenu("")]
public class BCHAR_Responder_TEMPLATE : EffectResponderALRITRA
{
    public override Transform GetConstraintTransform(EffectResponderImplantALRITRA implant, string constraintName)
    {
        // Names must match exactly. Any other name returns null, and a listed name also returns
        // null when its path is absent under the implant.
        switch (constraintName) {
        case "Base Anchor":
            return implant.transform.Find(HierarchyPath.BaseAnchor);
            
        case "Left Hand Mount":
            return implant.transform.Find(HierarchyPath.LeftHandMount);
            
        case "Right Hand Mount":
            return implant.transform.Find(HierarchyPath.RightHandMount);
            
        case "Left Foot Anchor":
            return implant.transform.Find(HierarchyPath.LeftFoot);
            
        case "Right Foot Anchor":
            return implant.transform.Find(HierarchyPath.RightFoot);
            
        case "Mid Body Anchor":
            return implant.transform.Find(HierarchyPath.MidBody);
            
        default:
            return null;
        }
    }    
    /// <summary>
    /// Paths are relative to the implant root, so "Base Anchor" must be a direct child, while each
    /// foot path walks six levels from Bip001 down to the foot bone.
    /// </summary>
    protected class HierarchyPath // update the path strings according to naming conventions
    {
        public static string BaseAnchor		= "Base Anchor";
        public static string MidBody        = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1";
        public static string LeftFoot		= "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 L Thigh/Bip001 L Calf/Bip001 L Foot";
		public static string RightFoot		= "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 R Thigh/Bip001 R Calf/Bip001 R Foot";
        public static string LeftHandMount  = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand";
        public static string RightHandMount = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand";               
    }
}
