using System;
using UnityEngine;

/// <summary>
/// The clock of a tech effect on the same object: how long after launch it activates, how long its
/// active phase runs, and how visible it is meanwhile. The tech effect reads elapsedTime, fadeLevel
/// and fadeChanged in its OnUpdate.
/// </summary>
public abstract class EffectTimingALRITRA : MonoBehaviour, IContinuableALRITRA
{
	// seconds since activation
	[NonSerialized]
	public float elapsedTime;

	// visibility, 0 to 1
	[NonSerialized]
	public float fadeLevel;

	// true in the frames where fadeLevel changed
	[NonSerialized]
	public bool fadeChanged;

	public abstract TimingALRITRA.Type timingType { get; }

	/// <summary>
	/// Seconds between launch and activation.
	/// </summary>
	public abstract float StartDelay();

	/// <summary>
	/// Moves the active phase to the given time, clamped to its end, and sets the fade; false once
	/// the phase is over.
	/// </summary>
	public abstract bool SetElapsedTime(float time);

	/// <summary>
	/// The container's wait is over: the tech effect on this object launches.
	/// </summary>
	public void OnContinue()
	{
		TechEffectALRITRA techEffect = GetComponent<TechEffectALRITRA>();
		if (techEffect != null)
		{
			techEffect.OnContinue();
		}
	}

	public bool DoNotPropagateOnContinue()
	{
		return false;
	}
}
