using UnityEngine;

[AddComponentMenu("")]	// hiding from the Add Component menu --
						// users should not be adding this to anything directly.
public class BBP_StepFX_Footfall : AudioSourceOneShotALRITRA
{
	public AudioClip[] footfallClips;

	protected override bool PreLaunchCheck()
	{
		// An empty clip list skips the launch, so the clip index below never ranges over nothing.
		return (this.footfallClips.Length > 0 && base.PreLaunchCheck());
	}

	protected override void InitParameters()
	{
		this.thisAudio.clip = this.footfallClips[Random.Range(0, this.footfallClips.Length)]; //Random.Range selects an int from an interval [min, max), so min is inclusive while max is exclusive.
		// Each step gets a random pitch between 0.5 and 1.2 and a random volume between 0.2 and
		// 0.6, so repeated clips vary.
		this.thisAudio.pitch = Random.Range(0.5f, 1.2f);
		this.thisAudio.volume = Random.Range(0.2f, 0.6f);
	}
}
