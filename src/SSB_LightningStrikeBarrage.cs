using UnityEngine;

/// <summary>
/// Creates and launches a random number of a particular, parameterizable <see cref="NamedEffectALRITRA"/> within a certain
/// time-range.
/// </summary>
[AddComponentMenu ("")]
public class SSB_LightningStrikeBarrage : BarrageALRITRA {
    /// <summary>
    /// Generates a random translation offset relative to the new-ball's up-vector, in world-space.
    /// </summary>
    public RandomFloatInterval apexRange;

    /// <summary>
    /// Generates a random scaling factor to multiply against the effect's x-scale and z-scale.
    /// </summary>
    public Vector2 scaleRangeWidth = Vector2.one;

    /// <summary>
    /// Generates a random scaling factor to multiply against the effect's y-scale.
    /// </summary>
    public Vector2 scaleRangeHeight = Vector2.one;

    /// <summary>
    /// Customize a spawned <see cref="LightningStrike"/> effect based on user-specified parameters.
    /// </summary>
    /// <param name="effectInstance">A barraged <see cref="NamedEffectALRITRA"/> instance.</param>
    protected override void InitParameters (NamedEffectALRITRA effectInstance) {
        // Confirm that this is a LightningStrike:
        LightningStrike strike = effectInstance as LightningStrike;

        // Other effect types are skipped and keep their prefab defaults.
        if (strike != null) {
            // Calculate the apex of each strike bolt so it appears to light from above the COI:
            Vector3 apex = transform.position;
            // The apex sits above this barrage's own position, not above each strike. For example,
            // a barrage at y 0 with apexRange 10 to 15 puts the apex between y 10 and y 15.
            apex.y += Random.Range (apexRange.min, apexRange.max);

            // Aim each strike bolt, from its apex toward its impactPoint:
            Vector3 downward = strike.transform.position - apex;
            // This turns the strike's local down axis onto the line from the apex to the strike,
            // so every bolt in the barrage leans back toward one shared sky point.
            strike.transform.rotation = Quaternion.FromToRotation (Vector3.down, downward);

            // Randomize the new-ball's width:
            float width = Random.Range (scaleRangeWidth.x, scaleRangeWidth.y);

            // Randomize the new-ball's height:
            float height = Random.Range (scaleRangeHeight.x, scaleRangeHeight.y);

            // X and Z share the width so the bolt's cross-section stays round.
            strike.strikeScale = new Vector3 (width, height, width);

            // Disable impact-detection for this strike:
            strike.detectImpact = false;
        }
    }
}
