/*
 * GUI progress bar under an MCA_CastingFX that takes its duration from the parent's
 * castingDuration before launch, and launches only when the parent's displayGUICastingBar flag is
 * set.
 */
using UnityEngine;

[AddComponentMenu("")]
public class MCA_GUICastingBar : GUIProgressBarALRITRA
{
	protected MCA_CastingFX   owner;

	public override void OnAwake() 
	{
		base.OnAwake();
	
		owner = transform.parent.GetComponent<MCA_CastingFX>();
	}
	
	protected override  bool  PreLaunchCheck() 
	{
		if (owner != null)
		{
			liveTiming.duration = owner.castingDuration;
		}

		return  owner != null  &&  owner.displayGUICastingBar && base.PreLaunchCheck();
	}
}
