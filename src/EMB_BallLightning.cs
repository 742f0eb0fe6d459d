using UnityEngine;


//
// EFFECT GROUP: Electromantic Blast Ball Lightning
//
[AddComponentMenu("")]
public class EMB_BallLightning : ParticleSystemOneShotALRITRA
{
	//
	// UTILITY FIELDS

	protected ElectromanticBlast owner = null;


	//
	// BASE OVERRIDES

	public override void OnAwake()
	{
		base.OnAwake();

		// Get shared data from nearest ancestor
		owner = transform.parent.GetComponent<ElectromanticBlast>();
	}

	/// <summary>
	/// Ball lightning launches only under an ElectromanticBlast parent with ballLightning on. If
	/// the direct parent is missing or has no owner, the effect does not launch.
	/// </summary>
	protected override bool PreLaunchCheck()
	{
		return	owner != null &&
				owner.explosionParameters.ballLightning &&
				base.PreLaunchCheck();
	}
}
