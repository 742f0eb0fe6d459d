/*
 * Stomp projector wave grows faster: 1 + 28 × scale × elapsed, e.g. 3.8 at scale 0.5 and elapsed
 * 0.2.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StompFX_Wave : EQR_StepFX_Wave
{
  private const float ORTHO_SIZE_BIAS = 28.0f;

  public override void OnUpdate()
	{
		if (timing.fadeChanged && colorFader != null)
		{
			colorFader.FadeColor(timing.fadeLevel);
		}
		
		projector.orthographicSize = 1 +
		  ORTHO_SIZE_BIAS * owner.stepScale * timing.elapsedTime;
	}
}
