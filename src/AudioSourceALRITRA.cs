using UnityEngine;

/// <summary>
/// A sound that plays through the active phase, its volume following the fade level.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Audio Source")]
public class AudioSourceALRITRA : TechEffectALRITRA
{
	protected AudioSource thisAudio;

	// the volume set up to activation, faded from there
	float fullVolume;

	protected override void Awake()
	{
		thisAudio = GetComponent<AudioSource>();
		base.Awake();
	}

	public override void OnActivate()
	{
		fullVolume = thisAudio.volume;
		thisAudio.Play();
	}

	public override void OnUpdate()
	{
		if (timing.fadeChanged)
		{
			thisAudio.volume = fullVolume * timing.fadeLevel;
		}
	}

	public override void OnDeactivate()
	{
		thisAudio.Stop();
	}
}
