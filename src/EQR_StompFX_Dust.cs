/*
 * Stomp dust lives up to 2 and grows up to 10; scale 0.75 gives lifetime 1.5 and size 7.5.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StompFX_Dust : EQR_StepFX_Dust
{
  protected override void InitParameters()
  {
    GetComponent<ParticleSystem>().enableEmission = false;
    GetComponent<ParticleSystem>().startLifetime = Mathf.Min(2 * owner.stepScale, 2);
    GetComponent<ParticleSystem>().startSize = Mathf.Min(10 * owner.stepScale, 10);
  }
}
