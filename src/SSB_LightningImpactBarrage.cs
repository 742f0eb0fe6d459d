using UnityEngine;

/// <summary>
/// Creates and launches a random number of a particular, parameterizable <see cref="NamedEffectALRITRA"/> within a certain
/// time-range.
/// </summary>
[AddComponentMenu ("")]
public class SSB_LightningImpactBarrage : BarrageALRITRA {
    /// <summary>
    /// Generates a random scaling factor to multiply against the effect's x-scale and z-scale.
    /// </summary>
    public Vector2 scaleRangeWidth = Vector2.one;

    /// <summary>
    /// Generates a random scaling factor to multiply against the effect's y-scale.
    /// </summary>
    public Vector2 scaleRangeHeight = Vector2.one;

    /// <summary>
    /// Generates a random translation offset relative to the new-ball's up-vector.
    /// </summary>
    public Vector2 verticalOffsetRange = Vector2.zero;

    /// <summary>
    /// Probability that a particle-spark will be created at the Impact Point.
    /// </summary>
    public float sparkProbability = 1f;

    /// <summary>
    /// Customize a spawned <see cref="LightningImpact"/> effect based on user-specified parameters.
    /// </summary>
    /// <param name="effectInstance">A barraged <see cref="NamedEffectALRITRA"/> instance.</param>
    protected override void InitParameters (NamedEffectALRITRA effectInstance) {
        // Confirm that this is a LightningImpact:
        LightningImpact impact = effectInstance as LightningImpact;

        // The cast yields null for any other effect type, which is then left with its prefab
        // defaults.
        if (impact != null) {
            // Randomize the new-ball's Y-Rotation:
            impact.transform.Rotate (Vector3.up, Random.value * 360f);

            // Randomize the new-ball's vertical position:
            float vOffset = Random.Range (verticalOffsetRange.x, verticalOffsetRange.y);
            // Translate works in local space, but a spin about Y leaves local up unchanged, so
            // this offset always runs along the instance's up axis.
            impact.transform.Translate (0f, vOffset, 0f);

            // Randomize the new-ball's width:
            float width = Random.Range (scaleRangeWidth.x, scaleRangeWidth.y);

            // Randomize the new-ball's height:
            float height = Random.Range (scaleRangeHeight.x, scaleRangeHeight.y);

            // Width goes to both X and Z so the footprint stays round; height scales only Y. For
            // example, width 1.5 and height 0.8 give (1.5, 0.8, 1.5).
            impact.strikeScale = new Vector3 (width, height, width);

            // Establish this strike's sparkProbability:
            impact.sparkProbability = sparkProbability;
        }
    }
}
