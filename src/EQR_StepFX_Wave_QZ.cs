/*
 * Quad version of the expanding wave, placed on the group's ground plane and grown each frame from
 * step scale.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StepFX_Wave_QZ : ZodiacQuadALRITRA
{
  protected EQR_StepGroupBase      owner;

  public override void OnAwake()
  {
    base.OnAwake();
    
    owner = transform.parent.GetComponent<EQR_StepGroupBase>();
  }

  protected override bool PreLaunchCheck()
  {
	  return (owner != null) && owner.planarZodiacs && base.PreLaunchCheck();
  }
  
  public override void OnUpdate()
	{
		if (timing.fadeChanged && colorFader != null)
		{
			colorFader.FadeColor(timing.fadeLevel);
		}

    const float SCALE_BIAS = 24.0f;
    // Twice the projector wave's size formula: at scale 0.5 and elapsed time 0.2 the scale is 2 ×
    // 3.4 = 6.8.
    transform.localScale = Vector3.one * 2.0f *
      (1 + SCALE_BIAS * owner.stepScale * timing.elapsedTime);
	}
  
  protected override void InitParameters()
  {
    startAngle = owner.stepAngle;

    grounding.groundNormal = owner.groundNormal;
    grounding.groundPosition = owner.groundPosition;
  }
}
