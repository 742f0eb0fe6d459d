/*
 * Stomp light range is 20 × step scale.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StompFX_Light : EQR_StepFX_Light
{
  protected override void InitParameters()
  {
	  GetComponent<Light>().range = 20f * owner.stepScale;
  }
}
