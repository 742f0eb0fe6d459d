using UnityEngine;


//
// EFFECT GROUP: Electromantic Blast Dust Ring
//
[AddComponentMenu("")]
public class EMB_DustRing : ParticleSystemOneShotALRITRA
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
	/// This shares the dust flag with EMB_DustClouds but is not scaled by globalScale.
	/// </summary>
	protected override bool PreLaunchCheck()
	{
		return	owner != null &&
				owner.explosionParameters.dust &&
				base.PreLaunchCheck();
	}
}
