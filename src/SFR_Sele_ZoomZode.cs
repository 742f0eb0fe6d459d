/*
 * Selection projector that shrinks its orthographic size over its duration. It destroys itself in
 * OnAwake unless its timing is duration-based.
 */
using UnityEngine;
[AddComponentMenu("")]
public class SFR_Sele_ZoomZode : SelectronZodiacProjectorALRITRA
{
	private DurationTimingALRITRA liveTiming;

	public float startOrthoSize = 2.7f;

	public float endOrthoSize = 1.8f;

	public override void OnAwake()
	{
		if (timing.timingType != TimingALRITRA.Type.DURATION)
		{
			Object.Destroy(gameObject);
		}
		else
		{
			liveTiming = timing as DurationTimingALRITRA;
			base.OnAwake();
		}
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		if (projector != null)
		{
			// With a 2-second duration and 1 second elapsed, the defaults give 2.25. Mathf.Lerp
			// clamps, so the size stays at endOrthoSize after the duration ends.
			projector.orthographicSize = Mathf.Lerp(startOrthoSize, endOrthoSize, liveTiming.elapsedTime / liveTiming.duration);
		}
	}
}
