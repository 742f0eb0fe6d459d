/*
 * Audio source that plays a random thunder clip at random pitch and volume in [0.8, 1.0]. It
 * refuses to launch with an empty clip list, and the integer Random.Range excludes its maximum, so
 * the index is always valid.
 */
using UnityEngine;

[AddComponentMenu("")]
public class LST_ThunderClap : AudioSourceALRITRA
{
    public AudioClip[] thunderClips;
	
	protected override void  InitParameters() 
	{
		thisAudio.clip   = thunderClips[Random.Range(0,thunderClips.Length)];
		thisAudio.pitch  = Random.Range(0.8f, 1.0f);
		thisAudio.volume = Random.Range(0.8f, 1.0f);
	}
	
	protected override  bool  PreLaunchCheck() 
	{
		return thunderClips.Length > 0  &&  base.PreLaunchCheck();
	}
}
