using UnityEngine;


//
// EFFECT GROUP: Electromantic Blast Fire Light
//
[AddComponentMenu("")]
public class EMB_FireLight : LightALRITRA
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
	/// The light is not gated by any parameter flag. It needs only a parent ElectromanticBlast.
	/// </summary>
	protected override bool PreLaunchCheck()
	{
		return	owner != null &&
				base.PreLaunchCheck();
	}

	/// <summary>
	/// Only the light range scales: a globalScale of 2 doubles the range, while intensity stays
	/// unchanged.
	/// </summary>
	protected override void InitParameters()
	{
		// EFFECT SPECIFIC:
		GetComponent<Light>().range *= owner.explosionParameters.globalScale;
	}
}
