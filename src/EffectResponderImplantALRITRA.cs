/*
 * Spawns, tracks and tears down effect responder instances for one character, and keeps a
 * per-frame bitmask of animation events for them to read. Awake indexes the inspector prototypes
 * by effect name and finds a motor. OnBeginEffect clones the matching prototype and registers the
 * clone in by-name and by-tag lists, keyed on its primary effect object. OnEndEffect and
 * InterruptEffectWarmup find that clone again by effect name plus the effect object's instance ID,
 * then unregister it and hand control back. Prototype-level queries go to the dictionary, and
 * per-instance calls go to registered clones.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// A component added from the menu path given here; it is also the target of the animation events
/// built by the static helpers at the end of the class.
/// </summary>
[AddComponentMenu("ReadyMade FX/Implants/EffectResponder Implant")]
public class EffectResponderImplantALRITRA : MonoBehaviour
{

    /*--------------------------------------------*/
    /* Inspectors                                 */
    /*--------------------------------------------*/

    public GameObject characterMotor;
    public Collider  characterCollider;
    /// <summary>
    /// These are the prototypes that get cloned, not live instances. Awake keys them by effectName
    /// and skips null slots; when two entries share a name, the later one replaces the earlier.
    /// </summary>
    public EffectResponderALRITRA[] effectResponders;
    /// <summary>
    /// When true and a motor was found, Update raises LANDING on the frame the motor goes from
    /// airborne to grounded.
    /// </summary>
    public bool  manufactureLandingEvents =   true;

	/// <summary>
	/// Clones are hidden from the hierarchy only while this is true and
	/// ALRITRACore.DoNotHideEffects() returns false.
	/// </summary>
	public bool  hideResponderInstances = 	 true;


	/*--------------------------------------------*/
    /* Impelmentation                             */
    /*--------------------------------------------*/

    protected Dictionary<string, EffectResponderALRITRA>  effectRespondersDict = new Dictionary<string, EffectResponderALRITRA>();
    /// <summary>
    /// A free key/value store for effects: setting a key overwrites it, and clearing a key that is
    /// absent does nothing.
    /// </summary>
    protected Dictionary<string, object>               effectDataDict = new Dictionary<string, object>();

    /// <summary>
    /// Holds the live clones for each effect name; one name can have several clones, one per
    /// distinct effect object. Lists are appended on register and items removed on unregister, but
    /// emptied lists stay in the dictionary.
    /// </summary>
    protected Dictionary  <string, List<EffectResponderALRITRA>>  effectsByName = new Dictionary<string, List<EffectResponderALRITRA>>();
    /// <summary>
    /// Holds the same clones indexed by the Unity tag their primary effect object had when it was
    /// registered.
    /// </summary>
    protected Dictionary  <string, List<EffectResponderALRITRA>>  effectsByTag = new Dictionary<string, List<EffectResponderALRITRA>>();

    /// <summary>
    /// At most one clone is tracked as warming up; null means no warmup is in progress.
    /// </summary>
    protected EffectResponderALRITRA     warmupResponder;
    protected float                   warmupDuration;

    /// <summary>
    /// The airborne state Update saw last frame, used to spot the landing transition.
    /// </summary>
    private bool                      wasJumping =     false;
    /// <summary>
    /// The IK look-at goal: SetLookAtValues fills the position and weight and switches the goal on,
    /// while SetLookAtProcessingStatus toggles it without changing the values.
    /// </summary>
    protected bool                    ikGoalLookAt =   false;
    protected float                   ikLookAtWeight = 0f;
    protected Vector3                 ikLookAtPosition = Vector3.zero;

    /// <summary>
    /// Holds the events for the current frame. Bits are OR-ed in, so several events can be set in
    /// one frame; OnRenderObject clears the mask.
    /// </summary>
    internal ALRITRACore.EventBits       eventMask;
    /// <summary>
    /// Holds events queued by the Manufacture methods; they become visible in eventMask only at the
    /// next Update.
    /// </summary>
    internal ALRITRACore.EventBits       pendingEventMask;

    // Null when no character motor was found; motor-dependent calls then do nothing
    internal IMotorALRITRA               liveMotor;


    /*--------------------------------------------*/
    /* Initialization / Lifecycle                 */
    /*--------------------------------------------*/

    protected virtual void OnAwake() {}
    protected virtual void OnStart() {}

    /// <summary>
    /// The name dictionary and the motor are both set up before OnAwake runs, so subclass code
    /// there can rely on them.
    /// </summary>
    protected virtual void Awake()
    {

        // Construct a dictionary for fast lookup of effect responders by name
        foreach (EffectResponderALRITRA iresponder in effectResponders) {
            if (iresponder != null) {
                this.effectRespondersDict[iresponder.effectName] =  iresponder;
            }
        }

        // Lookup the other component that will help this behavior execute
        this.resolveCharacterMotor();

        // Call any custom initialization code for this responder
        this.OnAwake();
    }

    protected virtual void Start() 
    { 
        this.OnStart();
    }

    void Update() 
    {
        // Pending bits are merged first and then cleared, so each manufactured event appears in
        // exactly one frame's mask.
        this.eventMask       |= pendingEventMask;

        this.pendingEventMask =  ALRITRACore.EventBits.NONE;
        // Trace: in frame A the motor is airborne, so wasJumping becomes true. In frame B it is
        // grounded, so LANDING is set and wasJumping goes back to false. Staying grounded raises
        // nothing further.
        if (this.manufactureLandingEvents && this.liveMotor != null) {
            if (this.wasJumping && !liveMotor.IsAirborne()) {
                this.eventMask |= ALRITRACore.EventBits.LANDING;
                this.wasJumping = false;
            } else if (!this.wasJumping && liveMotor.IsAirborne()) {
                this.wasJumping = true;
            }
        }
    }

    void OnRenderObject()   // ...probably the best place to reset this each frame
    {
         // Because the mask is cleared after the frame's Update and animation events, any bit set
         // during that frame stays readable until rendering.
         this.eventMask = ALRITRACore.EventBits.NONE;
    }

    void OnDestroy()
    {
        // Every still-registered clone's GameObject is destroyed along with this component.
        this.DestroyRegisteredResponders();
    }


    /*--------------------------------------------*/
    /* Effects Handling                           */
    /*--------------------------------------------*/


    // Check if a suitable effect responder exists

    public bool HasMatchingEffectResponder(string effectName)
    {
        // This checks only the prototypes, not whether any instance is active.
        return effectRespondersDict.ContainsKey(effectName);
    }


    // Check if responder is valid let alone capable of responding

    public bool IsValidEffectResponder(string effectName, GameObject effectTarget, GameObject effectObject)
    {
        EffectResponderALRITRA iresponder;

        // Validity is decided by the prototype, which receives this implant and the target; an
        // unknown name simply yields false.
        if (effectRespondersDict.TryGetValue(effectName, out iresponder)) {
            return iresponder.IsValidEffectResponder(this, effectTarget);
        } else { 
            return false;
        }
    }


    // Take responsibility for spawning and responding to a beginning effect

    public void OnBeginEffect(string effectName, GameObject effectTarget, GameObject effectObject)
    {
        EffectResponderALRITRA iprototype;

        // With no prototype for the name, a warning is logged and nothing is spawned or
        // registered.
        if (!effectRespondersDict.TryGetValue(effectName, out iprototype)) {
            Debug.LogWarning(GetType().Name + ": No matching responder for \"" + effectName + "\". => " + name);
            return;
        }

        // The clone is placed at this object's position and rotation, and no parent is given.
        EffectResponderALRITRA iresponder = Instantiate(this.effectRespondersDict[effectName], transform.position, transform.rotation);

        if (iresponder == null) { 
            Debug.LogWarning(GetType().Name + ": Failed to instantiate responder for \"" + effectName + "\". => " + name);
            return;
        }

        if (hideResponderInstances && !ALRITRACore.DoNotHideEffects()) {
			iresponder.gameObject.hideFlags |= HideFlags.HideInHierarchy;
		}

        // The primary effect must be set before RegisterResponder, because registration reads its
        // tag and every later lookup compares its instance ID.
        iresponder.primaryTarget = effectTarget;
        iresponder.primaryEffect = effectObject;

        iresponder.liveResponderImplant = this;
        this.RegisterResponder(effectName, iresponder);  

        // BeginEffectResponse runs last, so the clone is already registered and can be found by
        // GetRegisteredResponder from inside it.
        iresponder.BeginEffectResponse(this, effectTarget, effectObject);
    }


    // Give responsibility for responding back to the originating Effectable

    public void OnEndEffect(string effectName, GameObject effectObject)
    {
        // The clone is fetched before unregistering, since unregistering removes it from the
        // lists. Example: if "Burn" has clones for effect objects A and B, ending with B leaves
        // A's clone active. When nothing matches, both steps do nothing.
        EffectResponderALRITRA iresponder = GetRegisteredResponder(effectName, effectObject);
        this.UnregisterResponder(effectName, effectObject);

        if (iresponder != null) {
            iresponder.EndEffectResponse(this);
        }
    }


	/// <summary>
	/// This overload ignores effectTarget, because clones are identified only by name and effect
	/// object.
	/// </summary>
	public void OnEndEffect(string effectName, GameObject effectTarget, GameObject effectObject) 
    {
        this.OnEndEffect(effectName, effectObject);
    }




    /*--------------------------------------------*/
    /* Impelmentation                             */
    /*--------------------------------------------*/


    // Warmup Phase Support

    public void BeginWarmupPhase(string effectName, GameObject effectObject, float duration)
    {
        // Warmup is tracked only for a registered clone; when there is none, the recorded duration
        // is 0. A new call replaces any earlier warmup responder without interrupting it.
        this.warmupResponder = this.GetRegisteredResponder(effectName, effectObject);
        this.warmupDuration  = (this.warmupResponder != null) ? duration : 0f;
    }

    public void EndWarmupPhase(string effectName, GameObject effectObject)
    {
        // The warmup clears only when both the name and the effect object match. The clone stays
        // registered, so this ends the warmup, not the effect.
        if (this.warmupResponder != null) {
            if (this.warmupResponder.effectName == effectName) {
                if ( this.warmupResponder.primaryEffect.GetInstanceID() == effectObject.GetInstanceID() ) {
                    this.warmupResponder = null;
                }
            }
        }
    }

    public void InterruptEffectWarmup()
    {
        // Unregistering happens before InterruptEffectResponse, so the interrupted clone can no
        // longer be found by name or tag.
        if (this.warmupResponder != null) {
            this.UnregisterResponder(this.warmupResponder.effectName, this.warmupResponder.primaryEffect);
            this.warmupResponder.InterruptEffectResponse(this);
            this.warmupResponder = null;
        }
    }


    // Constraint lookups

    public Transform GetConstraintTransform(string effectName, string constraintName)
    {
        EffectResponderALRITRA iprototype;

        // Hopefully the name match is enough, but regardless, we cannot search downstream without knowing which object is responsible here
        if (effectRespondersDict.TryGetValue(effectName, out iprototype)) {
            return iprototype.GetConstraintTransform(this, constraintName);
        } else {
            return null;
        }
    }

    public UnityEngine.Object GetExtendedConstraintData(string effectName, string constraintName)
    {
        EffectResponderALRITRA iprototype;

        // Hopefully the name match is enough, but regardless, we cannot search downstream without knowing which object is responsible here
        if (effectRespondersDict.TryGetValue(effectName, out iprototype)) {
            return iprototype.GetExtendedConstraintData(this, constraintName);
        } else {
            return null;
        }
    }




    // Allow effect parameters to be adjusted 

	public bool ModifyEffectParameters(string effectName, object paramObject)
    {
        EffectResponderALRITRA iprototype;

        // Parameters are handed to the prototype, not to active clones; an unknown name returns
        // false.
        if (this.effectRespondersDict.TryGetValue(effectName, out iprototype)) {
            return iprototype.ModifyEffectParameters(this, paramObject);
        } else {
            return false;
        }
    }


    // Pass a missile transform on to the active responder of an effect

    public bool SetMissileTransform(string effectName, Transform missileTransform, GameObject effectObject)
    {
        // Missile transforms go to the live clone matched by name and effect object; with no match
        // the call returns false.
        EffectResponderALRITRA iresponder = this.GetRegisteredResponder(effectName, effectObject);

        if (iresponder != null) {
            return iresponder.SetMissileTransform(this, missileTransform);
        } else {
            return false;
        }
    }


    // Let the effect responder supply swappable materials, falling back
    // to the generic lookup on this character.

    public SwappableMaterialImplantALRITRA[] GetSwappableMaterials(string effectName, string categoryString)
    {
        EffectResponderALRITRA iprototype;

        // Whatever the prototype returns, null included, is passed back as is; the generic search
        // runs only when no prototype has this name.
        if (effectRespondersDict.TryGetValue(effectName, out iprototype)) {
            return iprototype.GetSwappableMaterials(categoryString);
        }
        return GetSwappableMaterialsGeneric(categoryString);
    }

    public SwappableMaterialImplantALRITRA[] GetSwappableMaterialsGeneric(string categoryString)
    {
        // The search covers this object and its descendants, inactive ones included.
        SwappableMaterialImplantALRITRA[] ibigar = GetComponentsInChildren<SwappableMaterialImplantALRITRA>(true);
        // Other categories are matched by exact, case-sensitive equality; when nothing matches, an
        // empty array comes back, not null.
        if (categoryString == "Any") {
            return ibigar;                                  // "Any" selects every swappable material
        } else {
            List<SwappableMaterialImplantALRITRA> iselect = new List<SwappableMaterialImplantALRITRA>();
            foreach (SwappableMaterialImplantALRITRA iswap in ibigar) {
                if (iswap.categoryString == categoryString) {
                    iselect.Add(iswap);
                }
            }
            return iselect.ToArray();
        }
    }


    // Additional Effect Responder Lookup Features

    public int GetActiveEffectCountByName(string effectName) 
    {
        List<EffectResponderALRITRA> inameMatch;

        // Returns 0 both for a name never registered and for one whose clones have all ended.
        if (!effectsByName.TryGetValue(effectName, out inameMatch)) { 
            return 0;
        }
        return inameMatch.Count;
    }

    public EffectResponderALRITRA GetActiveEffectByName(string effectName) 
    {
        List<EffectResponderALRITRA> inameMatch;

        if (!effectsByName.TryGetValue(effectName, out inameMatch)) { 
            return null;
        }
        if (inameMatch.Count == 0) { 
            return null;
        }
        // Lists only append, so this is the earliest-registered clone still active under the name.
        return inameMatch[0];
    }

    public EffectResponderALRITRA[] GetActiveEffectsByName(string effectName)
    {
        List<EffectResponderALRITRA> inameMatch;

        if (!effectsByName.TryGetValue(effectName, out inameMatch)) { 
            return null;
        }
        // No match gives null rather than an empty array, so callers must check for null.
        if (inameMatch.Count == 0) { 
            return null;
        }
        return inameMatch.ToArray();
    }

    public int GetEffectCountByTag(string effectTag) 
    {
        List<EffectResponderALRITRA> itagMatch;

        // This tag lookup mirrors the name lookups, using tags read at registration.
        if (!effectsByTag.TryGetValue(effectTag, out itagMatch)) { 
            return 0;
        }
        return itagMatch.Count;
    }

    public EffectResponderALRITRA GetActiveEffectByTag(string effectTag) 
    {
        List<EffectResponderALRITRA> itagMatch;

        if (!effectsByTag.TryGetValue(effectTag, out itagMatch)) { 
            return null;
        }
        if (itagMatch.Count == 0) { 
            return null;
        }
        return itagMatch[0];
    }

    public EffectResponderALRITRA[] GetActiveEffectsByTag(string effectTag)
    {
        List<EffectResponderALRITRA> itagMatch;

        if (!effectsByTag.TryGetValue(effectTag, out itagMatch)) { 
            return null;
        }
        if (itagMatch.Count == 0) { 
            return null;
        }
        return itagMatch.ToArray();
    }

    public void PauseActiveEffectsByTag(string tag)
    {
        // A null result means no active effects carry the tag, so there is nothing to pause.
        EffectResponderALRITRA[] iactive = GetActiveEffectsByTag(tag);
        if (iactive == null) {
            return;
        }
        foreach (EffectResponderALRITRA iresponder in iactive) {
            // Only responders whose effect object carries a NamedEffectALRITRA are paused; the rest
            // are skipped without a message.
            NamedEffectALRITRA ieffect = iresponder.primaryEffect.GetComponent<NamedEffectALRITRA>();
            if (ieffect != null) {
                ieffect.PauseEffect();
            }
        }
    }

    public void UnpauseActiveEffectsByTag(string tag)
    {
        EffectResponderALRITRA[] iactive = GetActiveEffectsByTag(tag);
        if (iactive == null) {
            return;
        }
        // Mirrors PauseActiveEffectsByTag; clones without a NamedEffectALRITRA on their effect
        // object are skipped.
        foreach (EffectResponderALRITRA iresponder in iactive) {
            NamedEffectALRITRA ieffect = iresponder.primaryEffect.GetComponent<NamedEffectALRITRA>();
            if (ieffect != null) {
                ieffect.UnpauseEffect();
            }
        }
    }


    // Private Helpers


    private void RegisterResponder(string effectName, EffectResponderALRITRA responder)
    {
        List<EffectResponderALRITRA> inameList;
        List<EffectResponderALRITRA> ishelf;
        string                    itag;

        // A clone is appended to both indexes, so the by-name and by-tag lists hold the same set
        // of clones.
        if (!effectsByName.TryGetValue(effectName, out inameList )) {
            inameList = new List<EffectResponderALRITRA>();        // no list with this name yet, so create a new list
            effectsByName[effectName] = inameList;              // and place it there
        }                                                               
        inameList.Add(responder);

        // Repeat the same basically drill, place in the tag category (create if needed)        

        itag = responder.primaryEffect.tag;
        // The tag list key is the primary effect object's tag as it is at this moment.
        if (!effectsByTag.TryGetValue(itag, out ishelf)) {     // same drill                                 
            ishelf = new List<EffectResponderALRITRA>();                            
            effectsByTag[itag] = ishelf;                        // creates/discovers a shelf specific to this tag
        }                                                               
        ishelf.Add(responder);                                  // into that shelf
    }

    /// <summary>
    /// Each list loses at most one clone, the first whose effect object has the same instance ID.
    /// The tag is read again here, so removal from the tag list depends on the object still
    /// carrying the tag it had when registered.
    /// </summary>
    private void UnregisterResponder(string effectName, GameObject primaryEffect)
    {
        List<EffectResponderALRITRA> inameList;
        List<EffectResponderALRITRA> ishelf;
        string                    itag;

        if (this.effectsByName.TryGetValue(effectName, out inameList)) {
            for (int i = 0; i < inameList.Count; i++) {
                if (inameList[i].primaryEffect.GetInstanceID() == primaryEffect.GetInstanceID() ) {  
                    inameList.RemoveAt(i);
                    break;
                }
            }
        }
        itag = primaryEffect.tag;
        if (this.effectsByTag.TryGetValue(itag, out ishelf)) {
            for (int i = 0; i < ishelf.Count; i++) {
                if (ishelf[i].primaryEffect.GetInstanceID() == primaryEffect.GetInstanceID() ) {  
                    ishelf.RemoveAt(i);
                    break;
                }
            }
        }
    }

    private EffectResponderALRITRA GetRegisteredResponder(string effectName, GameObject primaryEffect)
    {
        List<EffectResponderALRITRA> inameList;

        if (this.effectsByName.TryGetValue(effectName, out inameList)) {
            for (int i = 0; i < inameList.Count; i++) {
                // Only the first clone with a matching effect object is returned; null means no
                // such clone is registered.
                if (inameList[i].primaryEffect.GetInstanceID() == primaryEffect.GetInstanceID() ) {
                    return inameList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Clone GameObjects are destroyed first, then both indexes are emptied, leaving the prototypes
    /// untouched.
    /// </summary>
    private void DestroyRegisteredResponders()
    {
        foreach (List<EffectResponderALRITRA> ilist in this.effectsByName.Values) {
            foreach (EffectResponderALRITRA iresponder in ilist) {
                // Unity's overloaded null check also skips clones whose objects were already
                // destroyed.
                if (iresponder != null && iresponder.gameObject != null) {
                    Destroy(iresponder.gameObject);
                }
            }
        }
        effectsByName.Clear();
        effectsByTag.Clear();
    }



    // Isolated Data Attachment Support

    public bool GetEffectData(string key, out object data)
    {
        // Returns false and sets data to null when the key is absent.
        return this.effectDataDict.TryGetValue(key, out data); 
    }

    public void SetEffectData(string key, object data)
    {
        this.effectDataDict[key] = data;
    }

    public void ClearEffectData(string key)
    {
        this.effectDataDict.Remove(key);
    }

    public bool InWarmupPhase()
    {
        return (this.warmupResponder != null);
    }

    public string GetWarmupEffectName()
    {
         return (this.warmupResponder != null) ? this.warmupResponder.effectName : null;
    }

    public GameObject GetWarmupEffectObject()
    {
         return (this.warmupResponder != null) ? this.warmupResponder.primaryEffect : null;
    }

    /// <summary>
    /// This keeps the last recorded duration after the warmup ends or is interrupted, since neither
    /// path resets it.
    /// </summary>
    public float GetWarmupPhaseDuration()
    {
        return this.warmupDuration;
    }


    /*--------------------------------------------*/
    /* Messaging and AnimationEvent Support       */
    /*--------------------------------------------*/


    public void OnFootstepEvent(string which) 
    {
        // Footsteps are ignored while the motor is airborne, and always accepted when there is no
        // motor. Only "LF" and "RT" set bits; any other string is ignored.
        if (this.liveMotor == null || !liveMotor.IsAirborne()) {        
            if (which == "LF") {
                this.eventMask |= ALRITRACore.EventBits.LEFT_FOOTSTEP;
            } else if (which == "RT") {
                this.eventMask |= ALRITRACore.EventBits.RIGHT_FOOTSTEP;
            }
        }
    }

    /// <summary>
    /// Direct events set eventMask at once, so they are readable for the rest of this frame.
    /// </summary>
    public void OnLandingEvent() 
    {
        this.eventMask |= ALRITRACore.EventBits.LANDING;
    }

    public void OnImpactEvent() 
    {
        this.eventMask |= ALRITRACore.EventBits.IMPACT;
    }

    public void OnReleaseEvent() 
    {
        this.eventMask |= ALRITRACore.EventBits.RELEASE;
    }

    public void OnActionEvent()
    {
        this.eventMask |= ALRITRACore.EventBits.ACTION;
    }


    // Unsolicited Event Manufacturing (applied on the next Update)

    public void ManufactureFootstepEvent(string which) 
    {
        // This applies the same airborne and "LF"/"RT" rules as OnFootstepEvent, but the bit waits
        // in pendingEventMask until the next Update.
        if (this.liveMotor == null || !liveMotor.IsAirborne()) {  
            if (which == "LF") {
                this.pendingEventMask |= ALRITRACore.EventBits.LEFT_FOOTSTEP;
            } else if (which == "RT") {
                this.pendingEventMask |= ALRITRACore.EventBits.RIGHT_FOOTSTEP;
            }
        }
    }

    public void ManufactureLandingEvent() 
    {
        this.pendingEventMask |= ALRITRACore.EventBits.LANDING;
    }

    public void ManufactureImpactEvent() 
    {
        this.pendingEventMask |= ALRITRACore.EventBits.IMPACT;
    }

    public void ManufactureReleaseEvent() 
    {
        this.pendingEventMask |= ALRITRACore.EventBits.RELEASE;
    }

    public void ManufactureActionEvent()
    {
        this.pendingEventMask |= ALRITRACore.EventBits.ACTION;
    }



    /*--------------------------------------------*/
    /* Character Motor Support                    */
    /*--------------------------------------------*/


    // liveMotor stays null when no motor component is found

    private void resolveCharacterMotor()
    {
        // The field is reset first, so a failed search leaves it null.
        this.liveMotor = null;

        // The motor is looked up on this object when no other object is assigned. The first
        // MonoBehaviour that implements IMotorALRITRA is used.
        GameObject iobject = (this.characterMotor != null) ? this.characterMotor : this.gameObject;

        // Components are taken in the order GetComponents returns them, and the first one that
        // casts to IMotorALRITRA wins.
        Component[] ibigari = iobject.GetComponents<MonoBehaviour>();

        foreach (Component ibigar in ibigari) {
            this.liveMotor = ibigar as IMotorALRITRA;
            if (this.liveMotor != null) {
                break;
            }
        }
    }


    /// <summary>
    /// Suspends the motor, and EngageCharacterMotor resumes it; both do nothing when no motor was
    /// found.
    /// </summary>
    public void DisengageCharacterMotor()
    {
        if (this.liveMotor != null) {
            this.liveMotor.SetSuspendedState(true);
        }
    }

    public void EngageCharacterMotor()
    {
        if (this.liveMotor != null) {
             this.liveMotor.SetSuspendedState(false);
        }
    }


    /*--------------------------------------------*/
    /* IK State Management                        */
    /*--------------------------------------------*/


    public void SetLookAtValues(Vector3 lookAtPos, float lookAtWeight)
    {
        this.ikLookAtPosition = lookAtPos;
        this.ikLookAtWeight   = lookAtWeight;
        this.ikGoalLookAt     = true;
    }



    public void SetLookAtProcessingStatus(bool enabled)
    {
        this.ikGoalLookAt = enabled;
    }



    /*--------------------------------------------*/
    /* Observability/Debugging                    */
    /*--------------------------------------------*/

    public void DebugLogActiveEffects()
    {
        // Dumps both indexes, listing each clone as its effect object name and its own name;
        // emptied lists still print their key.
        Debug.Log("EffectResponderImplantALRITRA[" + this.name + "]\n");

        Debug.Log("  Active Effects By Name...\n");
        foreach (KeyValuePair<string, List<EffectResponderALRITRA>> iset in this.effectsByName) {
            Debug.Log("    Effect[" + iset.Key + "]\n");
            foreach (EffectResponderALRITRA iresponder in iset.Value) {
                Debug.Log("      Instance<" + iresponder.primaryEffect.name + "," + iresponder.name + ">\n");
            }
        }

        Debug.Log("  Active Effects By Tag...\n");
        foreach (KeyValuePair<string, List<EffectResponderALRITRA>> iset in this.effectsByTag) {
            Debug.Log("    Effect[" + iset.Key + "]\n");
            foreach (EffectResponderALRITRA iresponder in iset.Value) {
                Debug.Log("      Instance<" + iresponder.primaryEffect.name + "," + iresponder.name + ">\n");
            }
        }
    }


    /*--------------------------------------------*/
    /* Icky Static Utilities                      */
    /*--------------------------------------------*/


    public static void AddAnimationEvent(AnimationClip clip, string functionName, float eventFrame)
    {
        AnimationEvent iframesplat = new AnimationEvent();
        iframesplat.functionName = functionName;
        // Frames are converted to seconds by the clip's frame rate; for example, frame 15 in a 30
        // fps clip gives 0.5 s.
        iframesplat.time = eventFrame / clip.frameRate;
        clip.AddEvent (iframesplat);
    }

    /// <summary>
    /// The events call OnFootstepEvent with "RT" and "LF", the only strings it accepts. For
    /// example, frames 12 and 24 at 24 fps fire at 0.5 s and 1.0 s.
    /// </summary>
    public static void AddFootstepEvents(AnimationClip clip, float rightStepFrame, float leftStepFrame)
    {
        AnimationEvent iframesplatR = new AnimationEvent();
        iframesplatR.functionName = "OnFootstepEvent";
        iframesplatR.stringParameter = "RT";
        iframesplatR.time = rightStepFrame / clip.frameRate;
        clip.AddEvent (iframesplatR);

        AnimationEvent iframesplatL = new AnimationEvent();
        iframesplatL.functionName = "OnFootstepEvent";
        iframesplatL.stringParameter = "LF";
        iframesplatL.time = leftStepFrame / clip.frameRate;
        clip.AddEvent (iframesplatL);
    }


}
