/*
 * Crack decal drawn on a quad, launched only when the parent step group allows planar zodiacs;
 * scale, angle and ground plane come from that group.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StepFX_Cracks_QZ : ZodiacQuadALRITRA
{
  protected EQR_StepGroupBase     owner;

  public override void OnAwake()
  {
    base.OnAwake();
    
    owner = transform.parent.GetComponent<EQR_StepGroupBase>();
  }

  protected override bool PreLaunchCheck()
  {
	  return (owner != null) && owner.planarZodiacs && base.PreLaunchCheck();
  }
  
  protected override void InitParameters()
  {
    const float SCALE_BIAS = 6.0f;
    // Step scale 0.5 gives a uniform scale of 3.
    transform.localScale = Vector3.one * SCALE_BIAS * owner.stepScale;
    
    startAngle = owner.stepAngle;

    grounding.groundNormal = owner.groundNormal;
    grounding.groundPosition = owner.groundPosition;
  }
}
