/*
 * Stomp quad cracks scale by 16 × step scale, twice the projector stomp bias; scale 0.75 gives 12.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StompFX_Cracks_QZ : EQR_StepFX_Cracks_QZ
{
  protected override void InitParameters()
  {
    const float SCALE_BIAS = 2.0f * 8.0f;
    transform.localScale = Vector3.one * SCALE_BIAS * owner.stepScale;
    
    startAngle = owner.stepAngle;

    grounding.groundNormal = owner.groundNormal;
    grounding.groundPosition = owner.groundPosition;
  }
}
