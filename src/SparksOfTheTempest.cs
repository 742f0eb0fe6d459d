using System.Collections;
using UnityEngine;

/// <summary>
/// An action-packed, electric spell-effect designed for mobile, platform-games.
/// </summary>
[AddComponentMenu ("")]
public class SparksOfTheTempest : SpellEffectALRITRA {
    /// <summary>
    /// Spell-wide game parameters configured within the <see cref="ALRITRAAssistant"/> panel.
    /// </summary>
    [System.Serializable]
    public class SOTT_Parameters {
        /// <summary>
        /// Whether or not to mark this effect's Missile object as an object-of-interest.
        /// </summary>
        public bool missileIsObjectOfInterest;

        /// <summary>
        /// Height multiplier to apply to the effect's Y-Scale.
        /// </summary>
        public float verticalScale = 1f;

        /// <summary>
        /// Radial multiplier to apply to the effect's X-/Z-Scale.
        /// </summary>
        public float radialScale = 1f;

        /// <summary>
        /// Distance field for defining an offset from the spell-caster to the effect's center-of-mass.
        /// </summary>
        public Vector3 ringCenterOffset = new Vector3 (0f, 0f, 0.5f);
    }

    /// <summary>
    /// Helper data structure to store effect impacts.
    /// </summary>
    [System.Serializable]
    public class SOTT_Impacts {
        /// <summary>
        /// Primary impact effect spawned when missile collides with target.
        /// </summary>
        public NamedEffectALRITRA primary;

        /// <summary>
        /// Secondary nova effect spawned as an aftershock of primary impact.
        /// </summary>
        public NamedEffectALRITRA secondary;

        /// <summary>
        /// Fizzle effect spawned when missile fizzles into thin air.
        /// </summary>
        public NamedEffectALRITRA fizzle;
    }

    /// <summary>
    /// Helper data structure containing all the effects used to construct this spell.
    /// </summary>
    [System.Serializable]
    public class SOTT_ChildEffects {
        /// <summary>
        /// Summoning prefab - creates the dynamic "Ember" ring around spell caster.
        /// </summary>
        public SOTT_Summoning summoningPrefab;

        /// <summary>
        /// Missile prefab - actual spell that travels "along" effect's Z-Axis.
        /// </summary>
        public MissileEffectALRITRA missilePrefab;

        /// <summary>
        /// Configurable collection of collision-response effects.
        /// </summary>
        public SOTT_Impacts impactPrefabs;

        /// <summary>
        /// Whether or not to hide the spawned child effects in the hierarchy.
        /// </summary>
        public bool hideChildEffects;
    }

    /// <summary>
    /// Initializable, serializable container for spell-specific parameters.
    /// </summary>
    public SOTT_Parameters spellParameters;

    /// <summary>
    /// Initializable, serializable container for auto-wired subordinate-effect prefabs.
    /// </summary>
    public SOTT_ChildEffects childEffects;

    /// <summary>
    /// Responsible for the effects registered with this missile particle-effect. Initialized during Start().
    /// </summary>
    private EffectResponderImplantALRITRA spellCaster;

    /// <summary>
    /// Responsible for the effects registered with this radial, spark-effect. Initialization in Start().
    /// </summary>
    private EffectResponderImplantALRITRA spellTarget;

    /// <summary>
    /// Dynamic container for a summoning-prefab instance.
    /// </summary>
    private EffectGroupALRITRA liveCastingGroup;

    /// <summary>
    /// Dynamic container for a missile-prefab instance.
    /// </summary>
    private MissileEffectALRITRA liveMissileEffect;

    /// <summary>
    /// Auto-wired transform for 'castingGroup' constraint.
    /// </summary>
    private Transform castingAnchor;

    /// <summary>
    /// Auto-wired transform for 'missileLaunch' constraint.
    /// </summary>
    private Transform missileLaunchAnchor;

    /// <summary>
    /// Flag indicates whether missile has been released from hold.
    /// </summary>
    private bool missileReleased;

    /// <summary>
    /// Unity's start function. Cache the Responders for spellCaster and spellTarget as well as do some parameter validation.
    /// </summary>
    protected override void Start() {
        base.Start();

        // Casting_Routine and OnInterruptEffect destroy this object themselves, once the children
        // have finished.
        autoDestroyWhenChildless = false;

        // The caster is resolved before the target. ResolveSpellCaster also sets castingAnchor and
        // missileLaunchAnchor and may change spellParameters.
        spellCaster = ResolveSpellCaster();
        spellTarget = ResolveSpellTarget();
        if (spellCaster == null || spellTarget == null) {
            Destroy(gameObject);
            return;
        }

        // Casting could end up looping back onto itself with target being a zodiac-projector:
        if (spellCaster.GetInstanceID() == spellTarget.GetInstanceID()) {
            Debug.LogWarning(GetType().Name + ": Cannot cast, spellCaster and spellTarget are the same. => " + name);
            Destroy(gameObject);
            return;
        }

        if (!ParametersAreValid()) {
            Destroy(gameObject);
            return;
        }

        // This runs after ResolveSpellCaster's ModifyEffectParameters, so values changed by the
        // caster are clamped as well.
        SanitizeParameters();

        // The coroutine starts only when the responder answers with OnContinueEffect.
        spellCaster.OnBeginEffect(effectName, effectTarget, gameObject);
    }

    /// <summary>
    /// Sent from EffectResponder - start the spell's active coroutine.
    /// </summary>
    public void OnContinueEffect() {
        StartCoroutine(Casting_Routine());
    }

    /// <summary>
    /// Sent from EffectResponder - begin an orderly shutdown of this spell.
    /// </summary>
    public override void OnInterruptEffect() {
        if (liveCastingGroup != null) {
            // This does not wait for the children. Destroy below removes this object at the end of
            // the frame.
            liveCastingGroup.BroadcastMessage("OnInterruptEffect", SendMessageOptions.DontRequireReceiver);
        }

        // Once released, the missile is left to run on its own; only a missile still held at the
        // anchor is interrupted.
        if (liveMissileEffect != null && !missileReleased) {
            liveMissileEffect.BroadcastMessage("OnInterruptEffect", SendMessageOptions.DontRequireReceiver);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Coordinate playing all powered-objects, in the correct order.
    /// </summary>
    private IEnumerator Casting_Routine() {
        // Start the spell's summoning/casting effect:
        liveCastingGroup = StartSummoningEffect();

        // Wait for casting time to elapse:
        do {
            // Do-while yields at least one frame before the event bit is checked.
            yield return null;
        } while ((spellCaster.eventMask & ALRITRACore.EventBits.ACTION) == 0);

        // Start the spell's missile effect:
        liveMissileEffect = ArmMissile();

        // Wait for release animation-event to occur:
        do {
            if (liveMissileEffect != null) {
                // While held, the missile is pinned to the launch anchor every frame, so it
                // follows the caster's animation.
                liveMissileEffect.transform.position = missileLaunchAnchor.position;
            }
            yield return null;
        } while ((spellCaster.eventMask & ALRITRACore.EventBits.RELEASE) == 0);

        // Release the spell's missile effect:
        ReleaseMissile();

        // Wait for all objects to exhaust:
        do {
            // Unity's == reports destroyed objects as null, so this loop ends once both child
            // effects have destroyed themselves.
            yield return null;
        } while (liveCastingGroup != null || liveMissileEffect != null);

        // Cleanup:
        if (spellCaster != null) {
            // These checks matter because either responder may have been destroyed during the
            // cast.
            spellCaster.OnEndEffect(effectName, gameObject);
        }
        if (spellTarget != null) {
            // This name must match the " Impact" name used in OnMissileImpact so the target can
            // close the effect it began.
            spellTarget.OnEndEffect(effectName + " Impact", gameObject);
        }
        
        Destroy (gameObject);
    }
    
    /// <summary>
    /// Validate that this effect's spell-caster ("source") is properly set-up and working.
    /// </summary>
    private EffectResponderImplantALRITRA ResolveSpellCaster() {
        // Validate the spell's effectSource transform:
        if (effectSource == null) {
            Debug.LogWarning (GetType().Name + ": Cannot cast, spellCaster is missing. => " + name);
            return null;
        }

        // Janky as hell way to get a MonoBehaviour to act like an interface:
        EffectResponderImplantALRITRA spellCaster = effectSource.GetComponent<EffectResponderImplantALRITRA>();
        if (spellCaster == null) {
            Debug.LogWarning (GetType().Name + ": Cannot cast, spellCaster lacks an EffectResponderImplant. => " + name);
            return null;
        }

        // A caster that fails this check gets no ModifyEffectParameters or anchor lookup.
        if (!spellCaster.IsValidEffectResponder(effectName, effectTarget, gameObject)) {
            Debug.LogWarning (GetType().Name + ": Cannot cast, spellCaster is invalid for this spell. => " + name);
            return null;
        }

        spellCaster.ModifyEffectParameters(effectName, spellParameters);

        castingAnchor = spellCaster.GetConstraintTransform(effectName, "Casting Anchor");
        if (castingAnchor == null) {
            // The casting anchor is optional and falls back to the caster's own transform. The
            // missile anchor below is required.
            castingAnchor = spellCaster.transform;
        }

        missileLaunchAnchor = spellCaster.GetConstraintTransform(effectName, "Missile Launch Anchor");
        if (missileLaunchAnchor == null) {
            Debug.LogWarning(GetType().Name + ": Cannot cast, spellCaster lacks \"Missile Launch Anchor\" constraint. => " + name);
            return null;
        }

        return spellCaster;
    }

    /// <summary>
    /// Validate that this effect's zodiac-target ("target") is properly set-up and working.
    /// </summary>
    private EffectResponderImplantALRITRA ResolveSpellTarget() {
        if (effectTarget == null) {
            Debug.LogWarning (GetType().Name + ": Cannot cast, spellTarget is missing. => " + name);
            return null;
        }

        EffectResponderImplantALRITRA spellTarget = effectTarget.GetComponent<EffectResponderImplantALRITRA>();
        if (spellTarget == null) {
            Debug.LogWarning (GetType().Name + ": Cannot cast, spellTarget lacks an EffectResponderImplant. => " + name);
            return null;
        }

        return spellTarget;
    }

    /// <summary>
    /// Validate that prefabs have been given.
    /// </summary>
    /// <returns><c>false</c> if one of the two necessary prefabs is missing.</returns>
    private bool ParametersAreValid() {
        if (childEffects.summoningPrefab == null) {
            Debug.LogWarning (GetType().Name + ": Cannot cast, summoningPrefab is missing. => " + name);
            return false;
        }

        if (childEffects.missilePrefab == null) {
            Debug.LogWarning (GetType().Name + ": Cannot cast, missilePrefab is missing. => " + name);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Apply a sanitizing pass on spell-parameters passed in through MagicAssistant.
    /// </summary>
    private void SanitizeParameters() {
        // A floor of 0.01 keeps both scales positive. For example, 0 or -2 becomes 0.01, so the
        // ring's scale never collapses to zero or flips.
        if (spellParameters.verticalScale < 0.01f) {
            spellParameters.verticalScale = 0.01f;
        }

        if (spellParameters.radialScale < 0.01f) {
            spellParameters.radialScale = 0.01f;
        }
    }

    /// <summary>
    /// Start the spell's summoning effects-group from <c>summoningPrefab</c>.
    /// </summary>
    /// <returns>An <see cref="EffectGroupALRITRA"/> object reference, or <c>null</c>when instantiation fails.</returns>
    private EffectGroupALRITRA StartSummoningEffect() {
        // The ring starts at the casting anchor's pose, and SetParameters then offsets and scales
        // it from there.
        SOTT_SummoningBase summoningInstance = Instantiate(childEffects.summoningPrefab, castingAnchor.position, castingAnchor.rotation);
        if (summoningInstance == null) {
            Debug.LogWarning (GetType().Name + ": SummoningPrefab failed to instantiate. => " + name);
            Destroy (gameObject);
            return null;
        }

        // The group is set up before SetParameters. SetParameters translates in local space from
        // the anchor's rotation.
        summoningInstance.InitEffectGroupInstance (this, "SOTT Casting FX", childEffects.hideChildEffects);

        summoningInstance.SetParameters(spellParameters);

        return summoningInstance;
    }

    /// <summary>
    /// Construct the spell's missile effect from <c>missilePrefab</c>.
    /// </summary>
    private MissileEffectALRITRA ArmMissile () {
        Vector3 position = missileLaunchAnchor.position;
        // The missile's orientation comes from the caster's body, not from the anchor.
        Quaternion rotation = spellCaster.transform.rotation;
        MissileEffectALRITRA missile = Instantiate(childEffects.missilePrefab, position, rotation);
        if (missile == null) {
            Debug.LogWarning (GetType().Name + ": MissilePrefab failed to instantiate. => " + name);
            Destroy (gameObject);
            return null;
        }

        // ALRITRACore.DoNotHideEffects overrides the hide request.
        if (childEffects.hideChildEffects && !ALRITRACore.DoNotHideEffects()) {
            missile.gameObject.hideFlags |= HideFlags.HideInHierarchy;
        }

        missile.effectSource = null;
        // Only the target is kept. The missile carries no source and reports back through
        // missileOwner.
        missile.effectTarget = effectTarget;
        missile.missileOwner = gameObject;

        // The impact effects are copied one by one into the missile's own impact set.
        missile.impactPrefabs.primary = childEffects.impactPrefabs.primary;
        missile.impactPrefabs.secondary = childEffects.impactPrefabs.secondary;
        missile.impactPrefabs.fizzle = childEffects.impactPrefabs.fizzle;
        return missile;
    }

    /// <summary>
    /// Start the spell's missile effect from <c>missilePrefab</c>.
    /// </summary>
    private void ReleaseMissile () {
        if (liveMissileEffect != null) {
            liveMissileEffect.SendMessage("OnMissileEngage", effectTarget, SendMessageOptions.DontRequireReceiver);
        }

        if (spellParameters.missileIsObjectOfInterest && liveMissileEffect != null) {
            ALRITRACore.PostObjectOfInterest (liveMissileEffect.transform);
        }

        if (liveCastingGroup != null) {
            liveCastingGroup.BroadcastMessage("OnStopEffect");
        }

        // From here on, OnInterruptEffect no longer interrupts the missile.
        missileReleased = true;
    }

    /// <summary>
    /// Activates spell-target ("zodiacProjector") cinematic, when spell missile impacts and destroys.
    /// </summary>
    public void OnMissileImpact (MissileDriveALRITRA.OnImpactParams impactParams) {
        // Validate the spell's effectTarget transform:
        if (spellTarget == null || !spellTarget.IsValidEffectResponder(effectName + " Impact", spellTarget.gameObject, gameObject)) return;

        // Fire zodiac projector effect:
        spellTarget.OnBeginEffect (effectName + " Impact", spellTarget.gameObject, gameObject);
    }
}
