using UnityEngine;

/// <summary>
/// Provides shape-control for <see cref="ParticleSystemALRITRA">SOTT Ring Burn FX</see> particle-system.
/// </summary>
[AddComponentMenu ("")]
public class SOTT_SummoningBallLighting : ParticleSystemALRITRA {
    /// <summary>
    /// Range of values between which to lerp this emitter's particle-size-scale during its lifetime.
    /// </summary>
    public Vector2 particleStartSizeRange;

    /// <summary>
    /// Actual duration of the effect instance. Initialized during Awake.
    /// </summary>
    private float duration;

    /// <summary>
    /// Acquires and validates the effect's duration.
    /// </summary>
    public override void OnAwake() {
        // OnUpdate needs a fixed duration to turn elapsed time into a 0 to 1 fraction.
        if (timing.timingType != TimingType.DURATION) {
            Debug.LogWarning (GetType ().Name + ": Requires Duration effect-timing. => " + name);
            Destroy (gameObject);
            return;
        }

        duration = ((DurationTimingALRITRA) timing).duration;
        // A zero duration would make the division in OnUpdate infinite or NaN, so the effect is
        // dropped instead. Returning early skips base.OnAwake.
        if (Mathf.Approximately (duration, 0f)) {
            Destroy (gameObject);
            return;
        }

        base.OnAwake();
    }

    /// <summary>
    /// Interpolate the start-size over the lifetime of the effect.
    /// </summary>
    /// <remarks>
    /// This method overrides the parent class method <see cref="ALRITRA_Base.OnUpdate()"/>.
    /// </remarks>
    public override void OnUpdate() {
        base.OnUpdate();

        // Lerp clamps t, so after the duration the size holds at the y value. For example, 1.5 s
        // of a 3 s effect gives the midpoint of the range.
        thisParticleSystem.startSize = Mathf.Lerp (particleStartSizeRange.x, particleStartSizeRange.y, timing.elapsedTime / duration);
    }
}
