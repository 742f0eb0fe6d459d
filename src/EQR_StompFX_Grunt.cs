/*
 * Plays one of three stomp grunts on activation; index -1 or one beyond the array leaves it
 * silent.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StompFX_Grunt : EQR_StepFX_GruntBase
{
  public				AudioClip[]	    gruntClips = new AudioClip[EQR_StompFX.GRUNT_COUNT];

  public override void OnActivate()
  {
    if ((owner.stepGruntIndex >= 0) && (owner.stepGruntIndex < gruntClips.Length))
    {
      GetComponent<AudioSource>().clip = gruntClips[owner.stepGruntIndex];
      GetComponent<AudioSource>().Play();
    }
  }
}
