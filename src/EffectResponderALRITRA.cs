/*
 * Default responder placed on a target for an effect. Each virtual hook has a neutral answer, such
 * as valid, no constraint or no parameter change, so subclasses override only what they need.
 * Begin forwards OnContinueEffect to primaryEffect through a zero-delay Invoke. End destroys the
 * responder after endEffectDestroyDelay, and interrupt forwards OnInterruptEffect, then destroys
 * it after interruptEffectDestroyDelay.
 */
using UnityEngine;

[AddComponentMenu("ReadyMade FX/Misc/Effect Responder")]
public class EffectResponderALRITRA : MonoBehaviour, IEffectContainerALRITRA, IEffectRootALRITRA
{
    // default effect name
    public string effectName = "Unknown";
    
    // set by implant on contact
    [System.NonSerialized]
    public GameObject primaryEffect;
    
    [System.NonSerialized]
    public GameObject primaryTarget;
    
    // set by the implant on contact
    [System.NonSerialized]
    public EffectResponderImplantALRITRA liveResponderImplant;

    /// <summary>
    /// Seconds passed to Destroy; both stay 0 unless a subclass sets them, and 0 destroys at the
    /// end of the current frame.
    /// </summary>
    protected float endEffectDestroyDelay;
    protected float interruptEffectDestroyDelay;

    protected virtual void Awake() {
        
    }
    protected virtual void Start() {
    }
    public virtual bool IsValidEffectResponder(EffectResponderImplantALRITRA implant, GameObject target) {
        return true;
    }
    public virtual Transform GetConstraintTransform(EffectResponderImplantALRITRA implant, string constraintName) {
        return null;
    }

    public virtual Object GetExtendedConstraintData(EffectResponderImplantALRITRA implant, string constraintName) {
        return null;
    }
    public virtual bool ModifyEffectParameters(EffectResponderImplantALRITRA implant, object paramObject) {
        return false;
    }
    public virtual bool SetMissileTransform(EffectResponderImplantALRITRA implant, Transform missileTransform) {
        return false;
    }
    public virtual SwappableMaterialImplantALRITRA[] GetSwappableMaterials(string categoryString) {
        return (liveResponderImplant != null ? liveResponderImplant.GetSwappableMaterialsGeneric(categoryString) : null);
    }
    
    /// <summary>
    /// Overrides that skip base must send OnContinueEffect to the effect themselves, as the casting
    /// responders do after their pause.
    /// </summary>
    public virtual void BeginEffectResponse(EffectResponderImplantALRITRA implant, GameObject target, GameObject effect) {
        // by default, let the effect continue right away
        Invoke("sendContinue_CALLBACK", 0.0f);
    }
    void sendContinue_CALLBACK() {
        // The effect may be destroyed during the zero-delay wait, hence the null check before
        // SendMessage.
        if (primaryEffect != null) {
            primaryEffect.SendMessage("OnContinueEffect", SendMessageOptions.DontRequireReceiver);
        }
    }
    public virtual void EndEffectResponse(EffectResponderImplantALRITRA implant) {
        Destroy(gameObject, endEffectDestroyDelay);
    }
    public virtual void InterruptEffectResponse(EffectResponderImplantALRITRA implant) {
        if (primaryEffect != null) {
            primaryEffect.SendMessage("OnInterruptEffect", SendMessageOptions.DontRequireReceiver);
        }
        Destroy(gameObject, interruptEffectDestroyDelay);
    }
    /// <summary>
    /// actorString is ignored here; only the category selects the materials.
    /// </summary>
    public virtual SwappableMaterialImplantALRITRA[] GetSwappableMaterials(string actorString, string categoryString) {
        return GetSwappableMaterials(categoryString);
    }
    public virtual GameObject GetEffectTarget() {
        return primaryTarget;
    }
    /// <summary>
    /// The source comes from the NamedEffectALRITRA on the primary effect. Returns null when either is
    /// missing.
    /// </summary>
    public virtual GameObject GetEffectSource() {
        if (primaryEffect == null) {
            return null;
        }
        NamedEffectALRITRA effectScript = primaryEffect.GetComponent<NamedEffectALRITRA>();
        if (effectScript != null) {
            return effectScript.effectSource;
        }
        return null;
    }
    public virtual bool StartEffectsInWaitState() {
        return false;
    }
}
