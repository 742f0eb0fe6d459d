/*
 * Picks the grunt clip from the step group's index and plays it on activation.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StepFX_Grunt : EQR_StepFX_GruntBase
{
  public				AudioClip[]	    gruntClips = new AudioClip[EQR_StepFX.GRUNT_COUNT];

  public override void OnActivate()
  {
    // Index -1, the no-grunt roll, plays nothing.
    if ((owner.stepGruntIndex >= 0) && (owner.stepGruntIndex < gruntClips.Length))
    {
      GetComponent<AudioSource>().clip = gruntClips[owner.stepGruntIndex];
      GetComponent<AudioSource>().Play();
    }
  }
}
