/*
 * Expanding projector wave for a step, turned to the step angle and grown each frame from its step
 * scale.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StepFX_Wave : ZodiacProjectorALRITRA
{
	private const float ORTHO_SIZE_BIAS = 24.0f;
  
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
  
  public override void OnUpdate()
	{
		if (timing.fadeChanged && colorFader != null)
		{
			colorFader.FadeColor(timing.fadeLevel);
		}
		
		// Grows linearly from 1: step scale 0.5 at elapsed time 0.2 gives 1 + 24 × 0.5 × 0.2 =
		// 3.4.
		projector.orthographicSize = 1 +
		  ORTHO_SIZE_BIAS * owner.stepScale * timing.elapsedTime;
	}
  
  protected override void InitParameters()
  {
    startAngle = owner.stepAngle;
  }
}
