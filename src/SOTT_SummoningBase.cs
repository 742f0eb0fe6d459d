using UnityEngine;

/// <summary>
/// Provides an outside interface for initializing the sub-component structure of effect groups.
/// </summary>
[AddComponentMenu ("")]
public abstract class SOTT_SummoningBase : EffectGroupALRITRA {
    /// <summary>
    /// Sets the location and shape parameters for any cylindrical particle-effects.
    /// </summary>
    /// <param name="parameters">A set of parameters used to define this summon effect's geometry.</param>
    public abstract void SetParameters (SparksOfTheTempest.SOTT_Parameters parameters);
}
