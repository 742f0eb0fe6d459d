using UnityEngine;

/// <summary>
/// An Implants-extension that produces a puff of dust when something impacts the terrain.
/// </summary>
[AddComponentMenu ("")]
public class TerrainEjectaImplant : EjectaImplantBaseALRITRA {
    /// <summary>
    /// Dust ejecta that is rendered in response to an impact with this terrain.
    /// </summary>
    public EffectGroupALRITRA ejectaDustEffect;

    /// <summary>
    /// The minimum impact-velocity (in world-space) required to launch an ejecta effect.
    /// </summary>
    public float minImpactMagnitude = 2f;

    /// <summary>
    /// Compares the desired and actual magnitudes of the <c>impactVelocity</c> parameter.
    /// </summary>
    /// <param name="position">The impact point in world space.</param>
    /// <param name="normal">The normal at the impact position.</param>
    /// <param name="impactVelocity">The velocity of the impacting object.</param>
    /// <param name="otherObject">The object that collided. This can be <c>null</c> in cases such as when exploding flames, cars or other large objects hit terrain.</param>
    /// <returns>An effect to activate, or <c>null</c>.</returns>
    public override EffectGroupALRITRA GetEjectaEffect (Vector3 position, Vector3 normal, Vector3 impactVelocity, GameObject otherObject) {
        // The test is inclusive: with the default of 2, a speed of exactly 2 produces dust.
        // otherObject is not used, so a null value does not matter.
        if (impactVelocity.magnitude >= minImpactMagnitude) {
            return ejectaDustEffect;
        }
        // Returning null means no ejecta effect for slow impacts.
        return null;
    }
}
