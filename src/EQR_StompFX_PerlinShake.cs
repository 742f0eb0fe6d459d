/*
 * Stomp shake scales amplitude by 0.4 × step scale at start.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StompFX_PerlinShake : EQR_StepFX_PerlinShake
{
  public override void OnStart()
  {
    amplitude *= 0.4f * owner.stepScale;
  }
}
