using UnityEngine;

/// <summary>
/// Provides dynamic target-location for a flame-effect.
/// </summary>
[AddComponentMenu ("")]
public class SELE_OnFire_Flame : UIF_OscillatingFlame {
    /// <summary>
    /// Caches a reference to this effect's Selectron parent object.
    /// </summary>
    protected SelectronGroupALRITRA owner;

    /// <summary>
    /// Cached reference to the spell's target <c>COIImplantBaseALRITRA</c>. Initialized in <c>InitParameters()</c>.
    /// </summary>
    protected COIImplantBaseALRITRA coi;

    /// <summary>
    /// Called when the effect is first loaded, this overridable method will initialize the effect's reference to its parent Selectron object.
    /// </summary>
    /// <remarks>
    /// This method overrides the parent class method <see cref="ALRITRA_Base.OnAwake()"/>.
    /// </remarks>    
    public override void OnAwake() {
        base.OnAwake();

        // Requires a parent; on a root object transform.parent is null and this line throws.
        owner = transform.parent.GetComponent<SelectronGroupALRITRA>();
    }

    /// <summary>
    /// The pre-launch(OnContinueEffect) check, which is part of the effect-lifecycle. (Coroutines have not been yet been initialized at this time.)
    /// </summary>
    /// <returns><c>false</c> if the params are flawed.</returns>
    protected override bool PreLaunchCheck() {
        // Launch requires the owner and its selectron, and the base check.
        return owner != null && owner.selectron != null && base.PreLaunchCheck();
    }

    /// <summary>
    /// Cache a reference to the target's COI implant.
    /// </summary>
    protected override void InitParameters() {
        // If the target has no COI implant, coi stays null and the flame does not move.
        coi = owner.selectron.effectTarget.GetComponent<COIImplantBaseALRITRA>();
    }

    /// <summary>
    /// Continually tracks to the target's center-of-interest.
    /// </summary>
    public override void OnUpdate() {
        // base.OnUpdate is not called, so the oscillation from UIF_OscillatingFlame is replaced by
        // COI tracking.
        if (coi) {
            transform.position = coi.GetCOI();
        }
    }
}
