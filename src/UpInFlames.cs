using UnityEngine;

/// <summary>
/// UpInFlames burns the spell-target with a hot crackling flame-effect.
/// </summary>
[AddComponentMenu ("")]
public class UpInFlames : NamedEffectALRITRA {
    /// <summary>
    /// Spell parameters used to initialize the "Fire" effect on this game-object.
    /// </summary>
    [System.Serializable]
    public class UIF_Parameters {
        /// <summary>
        /// Defines the length of this fire-effect.
        /// </summary>
        public float flamesDuration = 8f;
    }

    /// <summary>
    /// Standard delegate for various lifecycle phases of this effect.
    /// </summary>
    private delegate void UpdateDelegate ();

    /// <summary>
    /// Array of parameters passed into the effect when it was initialized.
    /// </summary>
    public UIF_Parameters effectParameters;

    /// <summary>
    /// The time that this fire-effect "woke up". Initialized in <c>Start()</c>.
    /// </summary>
    private float startTime;

    /// <summary>
    /// For optimization and learning purposes, encapsulate the work-load of different lifecycle-phases within a delegate.
    /// </summary>
    private UpdateDelegate updateDelegate;
    
    /// <summary>
    /// Unity's Awake function. You can use any Unity function in this override.
    /// </summary>
    protected override void Awake() {
        base.Awake();

        // The container waits until OnContinueEffect calls EndContainerWaitState.
        groupWillWait = true;
    }

    /// <summary>
    /// Validate the target of the "Fire" effect.
    /// </summary>
    protected override void Start() {
        base.Start();

        EffectResponderImplantALRITRA spellTarget = ResolveSpellTarget();
        
        if (spellTarget == null) {
            Destroy (gameObject);
            // Destroy takes effect only at the end of the frame, so LateUpdate may still run and
            // needs a non-null delegate.
            updateDelegate = new UpdateDelegate(Update_DoNothing);
            return;
        }

        // The active phase starts only once OnContinueEffect comes back in reply.
        spellTarget.OnBeginEffect (effectName, effectTarget, gameObject);

        startTime = Time.time;
        if (mountPoint != null) {
            transform.position = mountPoint.position;
        }

        // This keeps a delegate that was already set before this point, such as Update_Active from
        // OnContinueEffect.
        if (updateDelegate == null) {
            updateDelegate = new UpdateDelegate (Update_WaitForContinue);
        }
    }

    /// <summary>
    /// Unity's LateUpdate function. You can use any Unity function in this override. Dispatch a delegate for the active update-phase.
    /// </summary>
    protected override void LateUpdate() {
        // LateUpdate runs after all Updates, so the flame follows the mount point after it has
        // moved this frame.
        updateDelegate ();
    }

    /// <summary>
    /// This message is sent through the game-object, as a result of successful IsValidEffectResponder request.
    /// </summary>
    public void OnContinueEffect () {
        EndContainerWaitState();
        updateDelegate = new UpdateDelegate (Update_Active);
    }

    /// <summary>
    /// Do exactly absolutely nothing; important responsibility within the world of art.
    /// </summary>
    private void Update_DoNothing () {
    }

    /// <summary>
    /// Do nothing until <c>OnContinueEffect</c> is called.
    /// </summary>
    private void Update_WaitForContinue () {
    }

    /// <summary>
    /// Wait for the flame-effect to expire; track the <c>effectTarget</c>.
    /// </summary>
    private void Update_Active () {
        // The flame ends when its children are gone, its mount is lost, or the time runs out. With
        // the default of 8 s and a start at 10 s, it ends on the first frame after 18 s.
        if (transform.childCount == 0 || mountPoint == null || Time.time - startTime > effectParameters.flamesDuration) {
            EffectResponderImplantALRITRA target = null;
            if (effectTarget != null) {
                target = effectTarget.GetComponent<EffectResponderImplantALRITRA>();
            }

            if (target) {
                target.OnEndEffect(effectName, gameObject);
            }
            // This asks the children to stop; Update_Postroll then waits for them to clear before
            // the object is destroyed.
            BroadcastMessage("OnStopEffect");

            updateDelegate = new UpdateDelegate(Update_Postroll);
            return;
        }

        // Once the mount has been checked as non-null above, the flame follows it every frame.
        transform.position = mountPoint.position;
    }

    /// <summary>
    /// Delete <c>gameObject</c> when all children have been destroyed.
    /// </summary>
    private void Update_Postroll () {
        // Destroying the object only after the last child is gone lets the particles finish.
        if (transform.childCount == 0) {
            Destroy (gameObject);
        }
    }

    /// <summary>
    /// Obtain, validate, and initialize this system's target <see cref="EffectResponderImplantALRITRA"/> implant.
    /// </summary>
    /// <returns>The <see cref="EffectResponderImplantALRITRA"/> implant, or <c>null</c>.</returns>
    private EffectResponderImplantALRITRA ResolveSpellTarget() {
        EffectResponderImplantALRITRA target = null;
        if (effectTarget != null) {
            target = effectTarget.GetComponent<EffectResponderImplantALRITRA>();
        }
        if (target == null) {
            return null;
        }

        // Check to see if implant is currently used by another effect:
        if (!target.IsValidEffectResponder(effectName, effectTarget, gameObject)) {
            return null;
        }

        // Parameters are modified only after the responder has accepted the effect.
        target.ModifyEffectParameters(effectName, effectParameters);

        // A mount point set on the prefab is kept; otherwise the responder's "Anchor" constraint
        // is used.
        if (mountPoint == null) {
            mountPoint = target.GetConstraintTransform(effectName, "Anchor");
        }

        return target;
    }
}
