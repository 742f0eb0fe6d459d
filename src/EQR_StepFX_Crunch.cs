/*
 * Plays the crunch clip chosen by the step group's crunch index.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StepFX_Crunch : EQR_StepFX_CrunchBase
{
  public				AudioClip[]	    crunchClips = new AudioClip[EQR_StepFX.CRUNCH_COUNT];
  
  protected override bool PreLaunchCheck()
  {
    // An index outside the clip array stops launch, so InitParameters never indexes past its
    // bounds.
    return base.PreLaunchCheck() &&
      (owner.stepCrunchIndex >= 0) && (owner.stepCrunchIndex < crunchClips.Length);
  }

  protected override void InitParameters()
  {
    GetComponent<AudioSource>().clip = crunchClips[owner.stepCrunchIndex];
  }
}
