using UnityEngine;


//
// EFFECT GROUP: Flame Broil Conjuring Zodiac
//
[AddComponentMenu("")]
public class FB_Conjuring_Zodiac : ZodiacProjectorALRITRA
{
	//
	// UTILITY FIELDS

	protected FB_Conjuring owner = null;


	//
	// BASE OVERRIDES

	public override void OnAwake()
	{
		base.OnAwake();

		// Get shared data from nearest ancestor
		owner = transform.parent.GetComponent<FB_Conjuring>();
	}
	
	/// <summary>
	/// The projector zodiac launches only if projectorZodiacs was set on the parent FB_Conjuring.
	/// </summary>
	protected override bool PreLaunchCheck()
	{
		return	owner != null &&
				owner.projectorZodiacs &&
				base.PreLaunchCheck();
	}
}
