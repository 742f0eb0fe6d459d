using UnityEngine;


//
// EFFECT GROUP: Electromantic Blast Explosion Force
//
[AddComponentMenu("")]
public class EMB_DeadlyForce : KillerExplosionForceOneShotALRITRA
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
				owner.explosionParameters.force &&
				base.PreLaunchCheck();
	}

	/// <summary>
	/// This only runs after PreLaunchCheck has seen a non-null owner. A globalScale of 2 doubles
	/// radius, power and upward force.
	/// </summary>
	protected override void InitParameters()
	{
		radius			*= owner.explosionParameters.globalScale;
		power			*= owner.explosionParameters.globalScale;
		upwardsForce	*= owner.explosionParameters.globalScale;
	}
}
