using UnityEngine;

/// <summary>
/// Scales a <see cref="ZodiacProjectorALRITRA">ZodiacProjector</see> effect's orthographic size to that of its
/// parent's radialScale. This script must be a child of the SOTT_Summoning
/// parent-effect prefab.
/// </summary>
[AddComponentMenu ("")]
public class SOTT_RingBurnZodiac : ZodiacProjectorALRITRA {
    /// <summary>
    /// Used to adjust scale.
    /// </summary>
    private const float ORTHO_SIZE_BIAS = 1.6f;

    /// <summary>
    /// A reference to the parent summoning-effect object.
    /// </summary>
    private SOTT_Summoning owner;

    /// <summary>
    /// Called when the effect is first loaded, this overridable method will initialize the effect's reference to its parent summoning-effect object.
    /// </summary>
    /// <remarks>
    /// This method overrides the parent class method <see cref="ALRITRA_Base.OnAwake()"/>.
    /// </remarks>    
    public override void OnAwake() {
        // The base wake-up runs first, before the owner lookup.
        base.OnAwake();

        // Requires a parent. On a root object transform.parent is null and this line throws.
        owner = transform.parent.GetComponent<SOTT_Summoning>();
    }

    /// <summary>
    /// The pre-launch(OnContinueEffect) check. (Coroutines have not been yet been initialized at this time.)
    /// </summary>
    /// <returns><c>false</c> if the params are flawed.</returns>
    protected override bool PreLaunchCheck() {
        // Short-circuits, so without an owner the base check never runs and the effect does not
        // launch. InitParameters relies on this, because it reads owner with no null test.
        return owner != null && base.PreLaunchCheck();
    }

    /// <summary>
    /// A virtual method intended to be overridden with instructions on how to initialize its parameters.
    /// </summary>
    /// <remarks>
    /// Example:
    /// <code>
    /// protected override void InitParameters() {
    ///     foobarString = "shrubbery";
    ///     foobarFloat = 0.0f;
    ///     foobarColor = new Color(foobarFloat, foobarFloat, foobarFloat);
    /// }
    /// </code>
    /// </remarks>
    protected override void InitParameters() {
        // With the bias of 1.6, a radialScale of 1 gives a size of 1.6 and a radialScale of 2
        // gives 3.2.
        projector.orthographicSize = ORTHO_SIZE_BIAS * owner.radialScale;
    }
}
