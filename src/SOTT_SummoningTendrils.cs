using UnityEngine;

/// <summary>
/// Activate several, procedural alterations on a lightning tendril particle-effect's geometry.
/// </summary>
[AddComponentMenu ("")]
public class SOTT_SummoningTendrils : MeshALRITRA {
    /// <summary>
    /// A reference back to this effect's intended parent component.
    /// </summary>
    private SOTT_Summoning owner;

    /// <summary>
    /// The number of flash periods for this tendril.
    /// </summary>
    private int n_flickers;

    /// <summary>
    /// The duration of a single flash period, as initialized in InitParameters.
    /// </summary>
    private float flickerSpan;

    /// <summary>
    /// An array of flash time-markers for this tendril.
    /// </summary>
    private float[] lightning_flickers;

    /// <summary>
    /// Steps through the flash time-markers as the effect's elapsed time rolls forward.
    /// </summary>
    private int flicker_i;

    /// <summary>
    /// Reference the renderer
    /// </summary>
    protected Renderer thisRenderer;

    /// <summary>
    /// Maximum opacity cap during a flicker-frame.
    /// </summary>
    public float maxOpacity = 0.5f;

    /// <summary>
    /// Called when the effect is first loaded, this overridable method will initialize the effect's reference to its parent summoning-effect object.
    /// </summary>
    /// <remarks>
    /// This method overrides the parent class method <see cref="ALRITRA_Base.OnAwake()"/>.
    /// </remarks>    
    public override void OnAwake() {
        // The renderer is fetched before the timing check, so it is set even on the path that
        // destroys the object.
        thisRenderer = GetComponent<Renderer>();
        // InitParameters casts the timing to DurationTimingALRITRA and writes its duration, so any
        // other timing type is refused here.
        if (timing.timingType != TimingType.DURATION) {
            Debug.LogWarning (GetType().Name + ": Requires Duration effect-timing. => " + name);
            Destroy (gameObject);
            return;
        }

        base.OnAwake();

        // A parentless tendril keeps owner null, and PreLaunchCheck then refuses to launch it.
        if (transform.parent) {
            owner = transform.parent.GetComponent<SOTT_Summoning>();
        }
    }

    /// <summary>
    /// The pre-launch(OnContinueEffect) check. (Coroutines have not been yet been initialized at this time.)
    /// </summary>
    /// <returns><c>false</c> if the params are flawed.</returns>
    protected override bool PreLaunchCheck() {
        return owner != null && base.PreLaunchCheck();
    }

    /// <summary>
    /// Begins the ElapsedTimer, and initializes the lightning-flicker mechanism.
    /// </summary>
    /// <remarks>
    /// This method overrides the parent class method <see cref="ALRITRA_Base.OnActivate()"/>.
    /// </remarks>    
    public override void OnActivate() {
        base.OnActivate();

        // n_flickers and flickerSpan come from InitParameters, so that has to run before this
        // method.
        lightning_flickers = new float[n_flickers];

        float time_elapsed = 0f;
        for (int i = 0; i < n_flickers; i++) {
            // Each marker falls at a random point inside its own slot, which keeps the array
            // ascending. For example, a duration of 2 with 4 flickers gives slots of 0.5 and
            // markers in [0, 0.5), [0.5, 1), and so on. With a flickerCount of 0 the array is
            // empty.
            lightning_flickers[i] = time_elapsed + (Random.value * flickerSpan);
            time_elapsed += flickerSpan;
        }

        flicker_i = 0;
    }

    /// <summary>
    /// When <c>flicker_i</c> exceeds the length of the <c>lightning_flickers</c> array, this method ceases operation.
    /// </summary>
    /// <remarks>
    /// This method overrides the parent class method <see cref="ALRITRA_Base.OnUpdate()"/>.
    /// </remarks>    
    public override void OnUpdate() {
        base.OnUpdate();

        if (flicker_i >= n_flickers) {
            return;
        }

        // At most one marker is used per frame, so markers that were skipped during a long frame
        // fire on the following frames.
        if (timing.elapsedTime > lightning_flickers[flicker_i]) {
            float newYRotation = Random.Range (0f, 360f);
            // The angle is added to the current rotation rather than set, so the heading keeps
            // wandering at random.
            transform.Rotate (Vector3.up, newYRotation);

            // The same factor goes to all three axes. For example, a range of 0.5 to 1 gives a
            // uniform scale between 2 and 4.
            float newScale = 4 * Random.Range(owner.flickerScaleRange.x, owner.flickerScaleRange.y);
            transform.localScale = new Vector3(newScale, newScale, newScale);

            // Renderer.material hands out a per-renderer material copy, so the tint change affects
            // only this tendril.
            Color tendrilsColor = thisRenderer.material.GetColor("_TintColor");

            // The flash alpha is a random value up to maxOpacity, scaled by the fade level, so
            // flashes dim as the effect fades out.
            tendrilsColor.a = timing.fadeLevel * Random.Range(0, maxOpacity);

            thisRenderer.material.SetColor("_TintColor", tendrilsColor);

            flicker_i++;
        }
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
        // This overwrites the prefab's duration, so all tendrils share the summoning's duration.
        if (owner != null) {
            (timing as DurationTimingALRITRA).duration = owner.duration;
            n_flickers = owner.flickerCount;
            flickerSpan = owner.duration / n_flickers;
        }
    }
}
