using UnityEngine;

public abstract class ConstructorResponderBase : EffectResponderALRITRA
{
	/// <summary>
	/// These paths are relative to the implant root and are passed to Transform.Find, so they must
	/// match the Bip001 bone names exactly. MidBody and CenterAnchor name the same bone.
	/// </summary>
	protected class HierarchyPath
	{
		public static string BaseAnchor = "Base Anchor";
		public static string MidBody = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1";
		public static string CenterAnchor = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1";
		public static string Spine = "Bip001/Bip001 Pelvis/Bip001 Spine";
		public static string LeftFoot = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 L Thigh/Bip001 L Calf/Bip001 L Foot";
		public static string LeftFootToe = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 L Thigh/Bip001 L Calf/Bip001 L Foot/Bip001 L Toe0";
		public static string LeftHandMount = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand";
		public static string LeftUpperArm = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm";
		public static string RightFoot = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 R Thigh/Bip001 R Calf/Bip001 R Foot";
		public static string RightFootToe = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 R Thigh/Bip001 R Calf/Bip001 R Foot/Bip001 R Toe0";
		public static string RightHandMount = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand";
		public static string RightUpperArm = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm";
	}
	
	
	/// <summary>
	/// These clips must exist in the implant's Animation component. Its indexer gives null for a
	/// missing clip, and the layer access below would then throw.
	/// </summary>
	public class ClipNames
	{
		public static string IdleSummoning = "idle_summoning";
		public static string Idle = "idle";
	}
	
	
// private attributes:
	private EffectResponderImplantALRITRA liveImplant;
	/// <summary>
	/// This is the layer idle_summoning had before the lift, and cleanup puts it back.
	/// </summary>
	private int savedAnimLayer;


// protected attributes:
	protected bool RightArmIsLifted()
	{
		// Stays true until the cleanup callback runs, not just until LowerRightArm is called.
		return (liveImplant != null);
	}
	
	
	protected void LiftRightArm(EffectResponderImplantALRITRA spellCaster, float duration)
	{
		if (liveImplant != null)
			return;
		
	// if the implant already has one of our arms up, don't lift it again
		object armLiftStateFlag;
		// The flag lives on the implant, so separate responders on one caster never lift its arm
		// twice.
		if(spellCaster.GetEffectData("RightArmLifted", out armLiftStateFlag) && (bool)armLiftStateFlag)
			return;
		
	// cache the implant and a reference to the part of skeleton to be animated
		liveImplant = spellCaster;
		Transform upperArmPart = liveImplant.transform.Find(HierarchyPath.RightUpperArm);

	// indicate this implant has one of it's arms up in the air...
		spellCaster.SetEffectData("RightArmLifted", true);
	// ...but only one arm at a time at max to avoid lifted arm artifacts among other things
		
		Animation implantAnimator = liveImplant.GetComponent<Animation>();
		savedAnimLayer = implantAnimator[ClipNames.IdleSummoning].layer;
			
		implantAnimator[ClipNames.IdleSummoning].AddMixingTransform(upperArmPart);
		// One layer above its usual value lets the upper-arm mix override other clips, and its
		// weight is blended up to 1 over duration.
		implantAnimator[ClipNames.IdleSummoning].layer += 1;
		implantAnimator.Blend(ClipNames.IdleSummoning, 1, duration);
	}
	
	
	protected void LowerRightArm(float duration)
	{
		if (liveImplant == null)
			return;
		
		Animation implantAnimator = liveImplant.GetComponent<Animation>();
		implantAnimator.Blend(ClipNames.IdleSummoning, 0, duration);
		
		// Cleanup waits 0.25 s past the blend so the clip is stopped and unmixed only after its
		// weight reaches zero, e.g. a 0.2 s lower cleans up at 0.45 s.
		Invoke("CleanupAnimation_CALLBACK", duration + 0.25f);		// very slightly longer that Animation.Blend
	}
	
	
	void CleanupAnimation_CALLBACK()
	{
		if (liveImplant == null)
			return;
		
	// unhook from hierarchy and reset animation properties
		Transform upperArmPart = liveImplant.transform.Find(HierarchyPath.RightUpperArm);

		Animation implantAnimator = liveImplant.GetComponent<Animation>();
		implantAnimator.Stop(ClipNames.IdleSummoning);
		implantAnimator[ClipNames.IdleSummoning].RemoveMixingTransform(upperArmPart);
		implantAnimator[ClipNames.IdleSummoning].layer = savedAnimLayer;		// restore to what it was
		
	// indicate this implant no longer has it's arms in the air...
		liveImplant.SetEffectData("RightArmLifted", false);
	// ...so any other spells using this arm can be cast
		
		liveImplant = null;
	}


// message processing
	public override void InterruptEffectResponse (EffectResponderImplantALRITRA implant)
	{
		if (liveImplant != null)
		{
			// Even a zero-length lower leaves cleanup 0.25 s out.
			LowerRightArm(0);
		}
		
		interruptEffectDestroyDelay = 0.3f;
		base.InterruptEffectResponse(implant);
	}

}
