/*
 * Fire ring light whose PreLaunchCheck fails unless its parent has a ROF_FireRing with lights
 * enabled.
 */
using UnityEngine;
[AddComponentMenu("")]
public class ROF_FireRing_Illumination : LightALRITRA
{
	protected ROF_FireRing owner;

	public override void OnAwake()
	{
		base.OnAwake();
		if (transform.parent)
		{
			owner = transform.parent.GetComponent<ROF_FireRing>();
		}
	}

	protected override bool PreLaunchCheck()
	{
		return owner != null && owner.lights && base.PreLaunchCheck();
	}
}
