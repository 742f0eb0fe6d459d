using UnityEngine;

/// <summary>
/// A sound played once; removed when it has finished.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Audio Source One-Shot")]
public class AudioSourceOneShotALRITRA : TechEffectOneShotALRITRA
{
	protected AudioSource thisAudio;

	protected override void Awake()
	{
		thisAudio = GetComponent<AudioSource>();
		base.Awake();
	}

	public override void OnActivate()
	{
		thisAudio.Play();
	}

	public override void OnPostroll()
	{
		if (!thisAudio.isPlaying)
		{
			Destroy(gameObject);
		}
	}
}
