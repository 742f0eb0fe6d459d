/*
 * Step light whose range is 10 times step scale, launched only when the group allows lights; scale
 * 0.5 gives range 5.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StepFX_Light : LightALRITRA
{
  protected EQR_StepGroupBase   owner;
  
  public override void OnAwake()
  {
    base.OnAwake();
    
    owner = transform.parent.GetComponent<EQR_StepGroupBase>();
  }
  
  protected override bool PreLaunchCheck()
  {
	  return (owner != null) && owner.lights && base.PreLaunchCheck();
  }

  protected override void InitParameters()
  {
	  GetComponent<Light>().range = 10f * owner.stepScale;
  }
}
