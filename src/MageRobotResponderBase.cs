/*
 * Shared base for the robot's effect responders, supplying bone paths relative to the character
 * root for use with Transform.Find.
 */
using UnityEngine;

public abstract class MageRobotResponderBase : EffectResponderALRITRA
{
	public class HierarchyPath
	{
		public static string BaseAnchor = string.Empty;
		public static string Ribs = "Root/Ribs";
		public static string MidBody = "Root/Ribs";
		public static string LeftFoot = "Root/Hip/Left_Thigh_Joint_01/Left_Knee_Joint_01/Left_Ankle_Joint_01";
		public static string LeftFootToe = "Root/Hip/Left_Thigh_Joint_01/Left_Knee_Joint_01/Left_Ankle_Joint_01/Left_Toe_Joint_01";
		public static string LeftHandMount = "Root/Ribs/Left_Shoulder_Joint_01/Left_Upper_Arm_Joint_01/Left_Forearm_Joint_01/Left_Wrist_Joint_01";
		public static string RightFoot = "Root/Hip/Right_Thigh_Joint_01/Right_Knee_Joint_01/Right_Ankle_Joint_01";
		public static string RightFootToe = "Root/Hip/Right_Thigh_Joint_01/Right_Knee_Joint_01/Right_Ankle_Joint_01/Right_Toe_Joint_01";
		/// <summary>
		/// The casting responders look this up as the fireball and missile anchor and as the
		/// gesture look-at point.
		/// </summary>
		public static string RightHandMount = "Root/Ribs/Right_Shoulder_Joint_01/Right_Upper_Arm_Joint_01/Right_Forearm_Joint_01/Right_Wrist_Joint_01";
	}
}
