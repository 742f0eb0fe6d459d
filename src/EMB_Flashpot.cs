using UnityEngine;


//
// EFFECT GROUP: Electromantic Blast Flashpot
//
[AddComponentMenu("")]
public class EMB_Flashpot : ParticleSystemOneShotALRITRA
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
	/// The flashpot is always shown when an owner exists. Only its emission rate and transform
	/// scale follow globalScale.
	/// </summary>
	protected override bool PreLaunchCheck()
	{
		return	owner != null &&
				base.PreLaunchCheck();
	}

	protected override void InitParameters()
	{
		// EFFECT SPECIFIC:
		GetComponent<ParticleSystem>().emissionRate	*= owner.explosionParameters.globalScale;
		transform.localScale		=  transform.localScale * owner.explosionParameters.globalScale;
	}
}
