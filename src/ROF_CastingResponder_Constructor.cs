/*
 * Plays a constructor character's Ring of Fire casting sequence. BeginEffectResponse records the
 * caster and spell and sets warmupDuration to dramaticPause plus the spell's casting time. It
 * spawns an optional casting-effect group tied to the right hand mount, stops the motor, lifts the
 * arm and starts a warm-up phase. LateUpdate then drives a delegate state machine. Update_Preroll
 * waits out the pause, tells the spell to continue and schedules the arm lowering. Update_Live
 * waits out the warm-up, ends it and re-engages the motor, then it idles. An interruption
 * re-engages the motor and returns to idle.
 */
using UnityEngine;


/// <summary>
/// Triggered when a SpellCaster_Constructor casts The Ring Of Fire.
/// </summary>
[AddComponentMenu( "" )]
public class ROF_CastingResponder_Constructor : ConstructorResponderBase
{
    # region Public Instance Fields

    /// <summary>
    /// Prefab carrying casting effects exclusive to this casting animation.
    /// </summary>
    public EffectGroupALRITRA castingPrefab;

    /// <summary>
    /// Duration of the "pause" between play of the casting animation, and actual activation of the spell.
    /// </summary>
    public float dramaticPause;

    /// <summary>
    /// Duration of the arm-up underplay during RoF casting.
    /// </summary>
    public float armUpDuration;

    #endregion Public Instance Fields


    # region Private Instance Fields

    /// <summary>
    /// Public but not serialized: set on each cast from the implant's hierarchy and passed on to
    /// the casting effect group.
    /// </summary>
    [System.NonSerialized]
    public Transform rightHandMount;

    private UpdateDelegate updateDelegate;
    private EffectResponderImplantALRITRA liveSpellCaster;
    private GameObject liveSpellObject;

    private float startTime;
    private float elapsedTime;
    private float warmupDuration;
    /// <summary>
    /// Durations in seconds handed to LiftRightArm and LowerRightArm; they are not shown in the
    /// inspector.
    /// </summary>
    private float armLiftDuration = 0.25f;
    private float armLowerDuration = 0.5f;

    
    delegate void UpdateDelegate();

    # endregion Private Instance Fields


    # region Private Instance Methods

    private void LateUpdate()
    {
        elapsedTime = Time.time - startTime;
        updateDelegate();
    }


    private void Update_DoNothing()
    {
        // deliberately blank
    }


    private void Update_Preroll()
    {
        if ( elapsedTime > dramaticPause ) {
            liveSpellObject.SendMessage( "OnContinueEffect", SendMessageOptions.DontRequireReceiver );
            // Moving to Update_Live here sends the continue message only once.
            updateDelegate = Update_Live;
            // The arm stays up for armUpDuration seconds, counted from the end of the pause rather
            // than the start of the cast.
            Invoke( "lowerArm_CALLBACK", armUpDuration );
        }
    }


    private void Update_Live()
    {
        // elapsedTime still counts from startTime, so the pause is included: with dramaticPause
        // 0.5 and a casting time of 1.5, the motor returns once more than 2 seconds have passed.
        if ( elapsedTime > warmupDuration ) {
            // Matches the warmupDuration > 0 test in BeginEffectResponse, so EndWarmupPhase runs
            // only after BeginWarmupPhase did.
            if ( warmupDuration > 0f ) {
                liveSpellCaster.EndWarmupPhase( effectName, liveSpellObject );
            }
            liveSpellCaster.EngageCharacterMotor();
            updateDelegate = Update_DoNothing;
        }
    }


    private static float GetCastingDuration( GameObject spellObject )
    {
        RingOfFire spellScript = spellObject.GetComponent<RingOfFire>();
        // A spell object without a RingOfFire component counts as zero casting time.
        return ( spellScript != null ) ? spellScript.castingDuration : 0f;
    }

    #endregion Private Instance Methods


    # region Private Callback Functions

    private void liftArm_CALLBACK()
    {
        LiftRightArm( liveSpellCaster, armLiftDuration );
    }


    private void lowerArm_CALLBACK()
    {
        LowerRightArm( armLowerDuration );
    }

    #endregion Private Callback Functions


    #region Overrides of EffectResponderALRITRA

    public override void BeginEffectResponse( EffectResponderImplantALRITRA implant, GameObject target, GameObject effect )
    {
        liveSpellCaster = implant;
        liveSpellObject = effect;

        warmupDuration = dramaticPause + GetCastingDuration( liveSpellObject );
        rightHandMount = implant.transform.Find( HierarchyPath.RightHandMount );

        if ( castingPrefab != null ) {
            // The as-cast yields null when the spawned group is not a ROF_CastingFX_Constructor.
            // The instance still exists in that case, but it is not initialised.
            ROF_CastingFX_Constructor castingFX = Instantiate( castingPrefab, liveResponderImplant.transform.position, Quaternion.identity ) as ROF_CastingFX_Constructor;
            if ( castingFX != null ) {
                castingFX.InitEffectGroupInstance( this, "ROF Casting (Constructor)", true );
                castingFX.rightHandMount = rightHandMount;
            }
        }

        liveSpellCaster.DisengageCharacterMotor();
        // A zero-delay Invoke runs the lift through Unity's invoke scheduling instead of during
        // this call.
        Invoke( "liftArm_CALLBACK", 0f );

        if ( warmupDuration > 0f ) {
            liveSpellCaster.BeginWarmupPhase( effectName, liveSpellObject, warmupDuration );
        }

        startTime = Time.time;
        // Arms the pre-roll for the next LateUpdate, which measures from the startTime just set.
        updateDelegate = Update_Preroll;
    }


    public override void InterruptEffectResponse( EffectResponderImplantALRITRA implant )
    {
        // Skips the motor call when no cast has set liveSpellCaster yet.
        if ( liveSpellCaster != null ) {
            liveSpellCaster.EngageCharacterMotor();
        }

        base.InterruptEffectResponse( implant );
        // Returning to idle keeps Update_Preroll or Update_Live from sending the continue message
        // or ending the warm-up later.
        updateDelegate = Update_DoNothing;
    }

    #endregion Overrides of EffectResponderALRITRA

    #region Overrides of ModPackCoreALRITRA

    protected override void Start()
    {
        if ( updateDelegate == null ) updateDelegate = Update_DoNothing;
    }

    #endregion Overrides of ModPackCoreALRITRA
}
