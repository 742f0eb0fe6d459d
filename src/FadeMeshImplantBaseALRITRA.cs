/*
 * An abstract interface for components that fade a mesh: setting a level directly, curve-driven
 * fade in and out, and a timed fade.
 */
using UnityEngine;

public abstract class FadeMeshImplantBaseALRITRA : MonoBehaviour
{
    public abstract void ApplyFadeLevel(float fadeLevel);

    public abstract void PerformFadeIn(AnimationCurve fadeCurve, AnimationCurve fadeLoop = null);

    public abstract void PerformFadeOut(AnimationCurve fadeCurve);

    public abstract void PerformDurationFade(float duration, AnimationCurve fadeCurve);
};
