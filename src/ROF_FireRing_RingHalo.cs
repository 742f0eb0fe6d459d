/*
 * Glow projector around the ring whose size follows the ring's radius and whose duration is
 * trimmed from the ring's lifetime.
 */
using UnityEngine;
[AddComponentMenu("")]
public class ROF_FireRing_RingHalo : ROF_FireRing_Swirl
{
	private const float ORTHO_SIZE_BIAS = 14.3f;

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
		// Uses the same radius ratio as the other ring projectors with a larger base, so 11.63
		// gives 14.3.
		projector.orthographicSize = ORTHO_SIZE_BIAS * (owner.ringRadius / RingOfFire.CANONICAL_RADIUS);
		// The default 10.6 gives 7.3 seconds. At the 3.3 minimum that RingOfFire enforces, the
		// result is exactly 0.
		float haloDuration = owner.ringDuration + 0.2f - 3.5f;
		if (liveTiming.duration != haloDuration)
		{
			liveTiming.duration = haloDuration;
			liveTiming.ScaleVisibilityCurve(haloDuration);
		}
	}
}
