/*
 * Plays one of the two stomp crunch clips chosen by the group's index.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StompFX_Crunch : EQR_StepFX_CrunchBase
{
  public				AudioClip[]	    crunchClips = new AudioClip[EQR_StompFX.CRUNCH_COUNT];

  /// <summary>
  /// Out-of-range indices, including -1, block launch before InitParameters indexes the array.
  /// </summary>
  protected override bool PreLaunchCheck()
  {
    return base.PreLaunchCheck() &&
      (owner.stepCrunchIndex >= 0) && (owner.stepCrunchIndex < crunchClips.Length);
  }

  protected override void InitParameters()
  {
    GetComponent<AudioSource>().clip = crunchClips[owner.stepCrunchIndex];
  }
}
