using UnityEngine;


//
// EFFECT GROUP: Electromantic Blast Dust Clouds
//
[AddComponentMenu("")]
public class EMB_DustClouds : ParticleSystemOneShotALRITRA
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

	protected override bool PreLaunchCheck()
	{
		return	owner != null &&
				owner.explosionParameters.dust &&
				base.PreLaunchCheck();
	}

	/// <summary>
	/// A globalScale of 2 doubles start size, emission rate and transform scale. This component is
	/// gated by the dust flag, just like EMB_DustRing.
	/// </summary>
	protected override void InitParameters()
	{
		GetComponent<ParticleSystem>().startSize	*= owner.explosionParameters.globalScale;
		GetComponent<ParticleSystem>().emissionRate	*= owner.explosionParameters.globalScale;
		transform.localScale		=  transform.localScale * owner.explosionParameters.globalScale;
	}
}
