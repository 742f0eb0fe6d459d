using UnityEngine;

/// <summary>
/// Activate several, procedural alterations on a ringed, particle-effect's cylindrical geometry.
/// </summary>
[AddComponentMenu ("")]
public class SOTT_Summoning : SOTT_SummoningBase {
    /// <summary>
    /// The time-duration of this ringed, particle-effect.
    /// </summary>
    public float duration;

    /// <summary>
    /// Number of flicker-frames generated for each instance of this effect.
    /// </summary>
    public int flickerCount;

    /// <summary>
    /// The random-value range of each scale generated during a flicker-frame.
    /// </summary>
    public Vector2 flickerScaleRange;

    /// <summary>
    /// The central, <c>_radialScale</c> value applied to each of this summoning's particles.
    /// </summary>
    internal float radialScale = 1f;

    /// <summary>
    /// Sets the location center and bounds for the cylindrical, particle-effect.
    /// </summary>
    /// <param name="parameters">A set of parameters used to define this summon effect's geometry.</param>
    public override void SetParameters (SparksOfTheTempest.SOTT_Parameters parameters) {
        // Initialize this object's position:
        transform.Translate (parameters.ringCenterOffset);

        // Initialize this object's scale:
        transform.localScale = new Vector3 (parameters.radialScale, parameters.verticalScale, parameters.radialScale);

        // Remember the radial scale:
        radialScale = parameters.radialScale;
    }
}
