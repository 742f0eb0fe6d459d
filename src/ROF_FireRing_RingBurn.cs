/*
 * Projector for the ring's final burn mark, scaled with the ring's radius and delayed until just
 * before the ring ends.
 */
using UnityEngine;
[AddComponentMenu("")]
public class ROF_FireRing_RingBurn : ROF_FireRing_Swirl
{
	private const float ORTHO_SIZE_BIAS = 13f;

	private DurationTimingALRITRA liveTiming;

	public override void OnAwake()
	{
		if (timing.timingType != TimingALRITRA.Type.DURATION)
		{
			Debug.LogWarning(GetType().Name + ": Requires Duration effect-timing. => " + name);
			Object.Destroy(gameObject);
		}
		else
		{
			liveTiming = timing as DurationTimingALRITRA;
			base.OnAwake();
			owner = transform.parent.GetComponent<ROF_FireRing>();
		}
	}

	protected override void InitParameters()
	{
		// The size scales linearly with the ring's radius: the canonical 11.63 gives 13, and a
		// radius of 23.26 gives 26.
		projector.orthographicSize = ORTHO_SIZE_BIAS * (owner.ringRadius / RingOfFire.CANONICAL_RADIUS);
		// With the default 10.6-second ring, the burn starts at 10.1 seconds.
		float burnDelay = owner.ringDuration - 0.5f;
		if (liveTiming.delay != burnDelay)
		{
			liveTiming.delay = burnDelay;
		}
	}
}
