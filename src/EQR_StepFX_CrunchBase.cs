/*
 * Shared base for crunch sounds that finds its step group on the direct parent and needs it to
 * launch.
 */
using UnityEngine;

public abstract class EQR_StepFX_CrunchBase : AudioSourceOneShotALRITRA
{
  protected EQR_StepGroupBase     owner;

  public override void OnAwake()
  {
    owner = transform.parent.GetComponent<EQR_StepGroupBase>();
  }

  protected override bool PreLaunchCheck()
  {
	  return (owner != null) && base.PreLaunchCheck();
  }
}
