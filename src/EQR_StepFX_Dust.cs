/*
 * Dust burst for a step, placed at the group's ground point on activation and sized by step scale.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StepFX_Dust : ParticleSystemOneShotALRITRA
{
  protected EQR_StepGroupBase   owner;
  
  public override void OnAwake()
  {
    base.OnAwake();
    
    // in play mode, parent should point back to our group - but not in editor
    if (transform.parent)
    {
      owner = transform.parent.GetComponent<EQR_StepGroupBase>();
    }
  }
  
  protected override bool PreLaunchCheck()
  {
	  // A missing parent leaves owner null, which blocks launch.
	  return (owner != null) && owner.dustClouds && base.PreLaunchCheck();
  }
  
  public override void OnActivate()
  {
    base.OnActivate();
    
    transform.position = owner.groundPosition;
  }
  
  protected override void InitParameters()
  {
    GetComponent<ParticleSystem>().enableEmission = false;
    // Lifetime is capped at 1 and size at 10, so a scale of 1.5 gives lifetime 1 and size 10.
    GetComponent<ParticleSystem>().startLifetime = Mathf.Min(owner.stepScale, 1);
    GetComponent<ParticleSystem>().startSize = Mathf.Min(10 * owner.stepScale, 10);
  }
}
