using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the tint of the material of the mesh on this object: to a level at once, or along a curve
/// (read at the seconds since the fade began) until another fade starts.
/// </summary>
[AddComponentMenu("ReadyMade FX/Implants/Fade Mesh Implant")]
public class FadeMeshImplantALRITRA : FadeMeshImplantBaseALRITRA
{
	ColorFaderALRITRA colorFader;

	void Awake()
	{
		colorFader = new ColorFaderALRITRA(GetComponent<Renderer>().material);
	}

	public override void ApplyFadeLevel(float fadeLevel)
	{
		colorFader.FadeColor(fadeLevel);
	}

	// Along fadeCurve, then fadeLoop over and over when there is one.
	public override void PerformFadeIn(AnimationCurve fadeCurve, AnimationCurve fadeLoop = null)
	{
		StopAllCoroutines();
		StartCoroutine(Fade_Routine(fadeCurve, 1f, fadeLoop));
	}

	public override void PerformFadeOut(AnimationCurve fadeCurve)
	{
		StopAllCoroutines();
		StartCoroutine(Fade_Routine(fadeCurve, 1f, null));
	}

	// fadeCurve stretched (or squeezed) to last duration seconds.
	public override void PerformDurationFade(float duration, AnimationCurve fadeCurve)
	{
		StopAllCoroutines();
		float length = ALRITRACore.CalculateAnimationCurveDuration(fadeCurve);
		StartCoroutine(Fade_Routine(fadeCurve, (duration > 0f && length > 0f) ? length / duration : 1f, null));
	}

	IEnumerator Fade_Routine(AnimationCurve curve, float rate, AnimationCurve loop)
	{
		do
		{
			float length = ALRITRACore.CalculateAnimationCurveDuration(curve);
			for (float t = 0f; t < length; t += Time.deltaTime * rate)
			{
				ApplyFadeLevel(curve.Evaluate(t));
				yield return null;
			}
			ApplyFadeLevel(curve.Evaluate(length));
			curve = loop;
			yield return null;
		} while (curve != null);
	}
}
