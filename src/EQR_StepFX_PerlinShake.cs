/*
 * Camera shake for a step, launched when the group allows camera shakes.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StepFX_PerlinShake : CameraShakeALRITRA
{
  protected EQR_StepGroupBase   owner;

  public override void OnAwake()
  {
    owner = transform.parent.GetComponent<EQR_StepGroupBase>();
  }
  
	public override void OnStart()
	{
    // Scales the configured amplitude by step scale once at start.
    amplitude *= owner.stepScale;
	}
	
  protected override bool PreLaunchCheck()
  {
	  return (owner != null) && owner.cameraShakes;
  }
}
