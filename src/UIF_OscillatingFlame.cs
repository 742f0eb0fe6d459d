using UnityEngine;

/// <summary>
/// Provides oscillatory-control for the 'UpInFlames Effect. FlameEffect' particle-system.
/// </summary>
[AddComponentMenu ("")]
public class UIF_OscillatingFlame : ParticleSystemALRITRA {
    /// <summary>
    /// Range of values between which to lerp this emitter's X-/Z-/Y-positions during its lifetime.
    /// </summary>
    public Vector3 oscillateMin = Vector3.zero;

    /// <summary>
    /// Range of values between which to lerp this emitter's X-/Z-/Y-positions during its lifetime.
    /// </summary>
    public Vector3 oscillateMax = Vector3.zero;

    /// <summary>
    /// Lerp-speed for the x-/y-/z-oscillation values <c>oscillateMin</c> and <c>oscillateMax</c>.
    /// </summary>
    public Vector3 oscillateSpeed = Vector3.one;

    /// <summary>
    /// A cached object designed to smooth out garbage-collection during Update calls.
    /// </summary>
    private Vector3 oscillateOffset = Vector3.zero;

    /// <summary>
    /// Perform the x-/z-/y-oscillation for this emitter.
    /// </summary>
    /// <remarks>
    /// This method overrides the parent class method <see cref="ALRITRA_Base.OnUpdate()"/>.
    /// </remarks>
    public override void OnUpdate() {
        // Lerp clamps t to [0, 1] while Sin spans -1 to 1. While the sine is negative the axis
        // rests at its min: at speed 1, from about 3.14 s to 6.28 s.
        oscillateOffset.x = Mathf.Lerp(oscillateMin.x, oscillateMax.x, Mathf.Sin(oscillateSpeed.x * timing.elapsedTime));
        oscillateOffset.y = Mathf.Lerp(oscillateMin.y, oscillateMax.y, Mathf.Sin(oscillateSpeed.y * timing.elapsedTime));
        oscillateOffset.z = Mathf.Lerp(oscillateMin.z, oscillateMax.z, Mathf.Sin(oscillateSpeed.z * timing.elapsedTime));

        // The offset is local, so it moves around the parent rather than a world point.
        transform.localPosition = oscillateOffset;
    }
}
