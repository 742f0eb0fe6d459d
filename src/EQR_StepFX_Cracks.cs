/*
 * Projector crack decal sized and turned from the parent step group; it launches only when that
 * group allows projector zodiacs.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StepFX_Cracks : ZodiacProjectorALRITRA
{
	private const float ORTHO_SIZE_BIAS = 3.0f;
  
  protected EQR_StepGroupBase      owner;

  public override void OnAwake()
  {
    base.OnAwake();
    
    owner = transform.parent.GetComponent<EQR_StepGroupBase>();
  }

  protected override bool PreLaunchCheck()
  {
	  return (owner != null) && owner.projectorZodiacs && base.PreLaunchCheck();
  }
  
  protected override void InitParameters()
  {
    // A step scale of 0.5 gives an ortho size of 1.5.
    projector.orthographicSize = ORTHO_SIZE_BIAS * owner.stepScale;
    
    startAngle = owner.stepAngle;
  }
}
