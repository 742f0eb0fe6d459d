/*
 * Stomp quad wave scales by 2 × (1 + 28 × scale × elapsed), so 7.6 at scale 0.5 and elapsed 0.2.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StompFX_Wave_QZ : EQR_StepFX_Wave_QZ
{
  public override void OnUpdate()
	{
		if (timing.fadeChanged && colorFader != null)
		{
			colorFader.FadeColor(timing.fadeLevel);
		}

    const float SCALE_BIAS = 28.0f;
    transform.localScale = Vector3.one * 2.0f *
      (1 + SCALE_BIAS * owner.stepScale * timing.elapsedTime);
	}
}
