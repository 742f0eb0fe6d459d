using UnityEngine;

/// <summary>
/// EffectResponder instructs a target to respond to a ALRITRA EffectSource with certain effects.
/// </summary>
[AddComponentMenu ("")]
public class UIF_TargetResponder_Generic : EffectResponderALRITRA {
    /// <summary>
    /// The relative-transform path to an alternate "anchor" to display the "fire" effect.
    /// </summary>
    public string transformPath;

    /// <summary>
    /// This effect-responder needs to be single-minded; this method validates that.
    /// </summary>
    /// <remarks>
    /// This method overrides the parent class method <see cref="EffectResponderALRITRA.IsValidEffectResponder"/>.
    /// </remarks>
    /// <param name="implant">This EffectResponder's implant.</param>
    /// <param name="target">The object-to-be-affected by this spell-effect.</param>
    /// <returns><c>true</c> if implant is not already in use as a flame.</returns>
    public override bool IsValidEffectResponder (EffectResponderImplantALRITRA implant, GameObject target) {
        // A new flame is accepted only while no effect of this responder's name is active on the
        // implant, so flames do not stack.
        return implant.GetActiveEffectCountByName (effectName) == 0;
    }

    /// <summary>
    /// Do nothing. This method is much-too-simplistic for its intended purpose.
    /// </summary>
    /// <remarks>
    /// This method overrides the parent class method <see cref="EffectResponderALRITRA.BeginEffectResponse"/>.
    /// </remarks>
    /// <param name="implant">This EffectResponder's implant.</param>
    /// <param name="target">The object-to-be-affected by this spell-effect.</param>
    /// <param name="effect">The newly-initialized effect.</param>
    public override void BeginEffectResponse(EffectResponderImplantALRITRA implant, GameObject target, GameObject effect) {
    }

    /// <summary>
    /// Resolve the names of specified constraints to an actual Transform object. If unknown, return null.
    /// </summary>
    /// <remarks>
    /// This method overrides the parent class method <see cref="EffectResponderALRITRA.GetConstraintTransform"/>.
    /// </remarks>
    /// <param name="implant">This EffectResponder's implant.</param>
    /// <param name="constraintName">The constraint name that you wish to obtain.</param>
    /// <returns>The constraint transform, or <c>null</c>.</returns>
    public override Transform GetConstraintTransform (EffectResponderImplantALRITRA implant, string constraintName) {
        // Only "Anchor" is known here; any other constraint name gives null.
        switch (constraintName) {
        case "Anchor":
            Transform transformRequest = implant.transform.Find(transformPath);
            // If the path does not resolve, the implant's own transform serves as the anchor.
            return transformRequest != null ? transformRequest : implant.transform;
        }
        return null;
    }
}
