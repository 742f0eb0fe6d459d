/*
 * Ring projector that sizes itself from the ring's radius and refuses to launch outside the 2 to
 * 50 radius range that RingOfFire clamps to.
 */
using UnityEngine;
[AddComponentMenu("")]
public class ROF_FireRing_Swirl : ROF_FireRing_ZodiacBase
{
	private const float ORTHO_SIZE_BIAS = 13f;

	protected override bool PreLaunchCheck()
	{
		if (owner != null && base.PreLaunchCheck())
		{
			return owner.ringRadius >= 2f && owner.ringRadius <= 50f;
		}
		return false;
	}

	protected override void InitParameters()
	{
		// With a radius of 11.63 the size is 13, and it grows in proportion to the radius.
		projector.orthographicSize = ORTHO_SIZE_BIAS * (owner.ringRadius / RingOfFire.CANONICAL_RADIUS);
	}
}
