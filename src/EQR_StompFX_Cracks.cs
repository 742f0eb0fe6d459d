/*
 * Stomp cracks use ortho size 8 × step scale, e.g. 6 at scale 0.75.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StompFX_Cracks : EQR_StepFX_Cracks
{
	private const float ORTHO_SIZE_BIAS = 8.0f;
  
  protected override void InitParameters()
  {
    projector.orthographicSize = ORTHO_SIZE_BIAS * owner.stepScale;
    
    startAngle = owner.stepAngle;
  }
}
