/*
 * Step explosion force scaled by step scale; launch needs the group's forces flag.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StepFX_Force : ExplosionForceOneShotALRITRA
{
  private EQR_StepGroupBase   owner;
  
  public override void OnAwake()
  {
    owner = transform.parent.GetComponent<EQR_StepGroupBase>();
  }
  
  protected override bool PreLaunchCheck()
  {
	  return (owner != null) && owner.forces;
  }

  protected override void InitParameters()
  {
    scaleForce = owner.stepScale;
    
	  // The effect root's target is excluded from the push, when there is a root.
	  excludedObject = (owner.effectRoot != null) ?
	    owner.effectRoot.GetEffectTarget() : null;
	}
}
