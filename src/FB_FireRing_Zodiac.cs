using UnityEngine;


//
// EFFECT GROUP: Flame Broil Fire Ring Zodiac
//
[AddComponentMenu("")]
public class FB_FireRing_Zodiac : ZodiacProjectorALRITRA
{
	//
	// UTILITY FIELDS

	protected FB_FireRing owner = null;


	//
	// BASE OVERRIDES

	public override void OnAwake()
	{
		base.OnAwake();

		// Get shared data from nearest ancestor
		owner = transform.parent.GetComponent<FB_FireRing>();
	}
	
	/// <summary>
	/// The projector zodiac launches only if projectorZodiacs was set on the parent FB_FireRing.
	/// </summary>
	protected override bool PreLaunchCheck()
	{
		return	owner != null &&
				owner.projectorZodiacs &&
				base.PreLaunchCheck();
	}
}
