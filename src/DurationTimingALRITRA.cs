using UnityEngine;

/// <summary>
/// Activates delay seconds after launch and stays active for duration seconds. The visibility
/// curve, read at the elapsed time in seconds, gives the fade level.
/// </summary>
[AddComponentMenu("ReadyMade FX/Timing/Duration Timing")]
public class DurationTimingALRITRA : EffectTimingALRITRA
{
	public float delay;
	public float duration = 1f;
	public AnimationCurve visibilityCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));

	public override TimingALRITRA.Type timingType
	{
		get { return TimingALRITRA.Type.DURATION; }
	}

	public override float StartDelay()
	{
		return delay;
	}

	public override bool SetElapsedTime(float time)
	{
		elapsedTime = Mathf.Min(time, duration);
		float level = visibilityCurve.Evaluate(elapsedTime);
		// The first frame of the phase always counts as a change, so the effect applies its fade.
		fadeChanged = (time == 0f || level != fadeLevel);
		fadeLevel = level;
		return time < duration;
	}

	/// <summary>
	/// Stretches the curve's keys so that its last key falls at newDuration.
	/// </summary>
	public void ScaleVisibilityCurve(float newDuration)
	{
		float length = ALRITRACore.CalculateAnimationCurveDuration(visibilityCurve);
		if (length <= 0f)
		{
			return;
		}
		float scale = newDuration / length;
		Keyframe[] keys = visibilityCurve.keys;
		for (int i = 0; i < keys.Length; i++)
		{
			keys[i].time *= scale;
			keys[i].inTangent /= scale;
			keys[i].outTangent /= scale;
		}
		visibilityCurve.keys = keys;
	}
}
