/*
 * Base for grunt sounds: finds the step group on the parent, requires its grunting flag to launch,
 * and sets pitch from the group's vocal pitch.
 */
using UnityEngine;

public abstract class EQR_StepFX_GruntBase : AudioSourceOneShotALRITRA
{
  protected EQR_StepGroupBase   owner;

  public override void OnAwake()
  {
    owner = transform.parent.GetComponent<EQR_StepGroupBase>();
  }

  protected override bool PreLaunchCheck()
  {
	  return (owner != null) && owner.grunting && base.PreLaunchCheck();
  }
  
  protected override void InitParameters()
  {
    GetComponent<AudioSource>().pitch = owner.vocalPitch;
  }
}
