/*
 * Base for ring projectors that find the ROF_FireRing on their parent and fail PreLaunchCheck when
 * projector zodiacs are switched off.
 */
using UnityEngine;
[AddComponentMenu("")]
public class ROF_FireRing_ZodiacBase : ZodiacProjectorALRITRA
{
	protected ROF_FireRing owner;

	public override void OnAwake()
	{
		base.OnAwake();
		owner = transform.parent.GetComponent<ROF_FireRing>();
	}

	protected override bool PreLaunchCheck()
	{
		return owner != null && owner.projectorZodiacs && base.PreLaunchCheck();
	}
}
