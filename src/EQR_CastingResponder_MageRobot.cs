/*
 * Runs the caster side of Earthquake Romp for a mage robot. BeginEffectResponse stops the
 * character motor, sets the ForwardRoll animator flag, schedules its reset and starts a timer.
 * LateUpdate then computes the time since that start and calls the current update delegate.
 * Update_Active waits until dramaticPause has passed, then re-engages the motor, tells the effect
 * object to continue and switches to the idle delegate, so this step runs once per cast.
 */
using UnityEngine;


/// <summary>
/// Triggered when a sorcerer casts Earthquake Romp.
/// </summary>
[AddComponentMenu( "" )]
public class EQR_CastingResponder_MageRobot : MageRobotResponderBase
{
    #region Public Instance Fields

    /// <summary>
    /// Duration of the forward roll on activation.
    /// </summary>
    public float endForwardRoll = 0.8f;

    /// <summary>
    /// Duration of the "pause" between play of the forward roll animation, and actual activation of the spell.
    /// </summary>
    public float dramaticPause;

    #endregion Public Instance Fields


    #region Private Instance Fields

    delegate void UpdateDelegate();

    /// <summary>
    /// Holds the current per-frame step; assigning a different method changes the state.
    /// </summary>
    private UpdateDelegate updateDelegate;
    private EffectResponderImplantALRITRA liveSpellCaster;
    private GameObject liveSpell;

    private float startTime;
    private float elapsedTime;

    #endregion Private Instance Fields


    #region Private Instance Methods

    private void LateUpdate()
    {
        elapsedTime = Time.time - startTime;
        // Start assigns a delegate when none is set, and Unity calls Start before the first
        // LateUpdate, so this call has a target.
        updateDelegate();
    }


    private void Update_DoNothing()
    {
        // deliberately blank
    }


    private void Update_Active()
    {
        // With dramaticPause 0.5, this passes on the first frame more than 0.5 seconds after
        // BeginEffectResponse. The roll's end is timed separately by Invoke.
        if ( elapsedTime > dramaticPause ) {
            liveSpellCaster.EngageCharacterMotor();
            liveSpell.SendMessage( "OnContinueEffect", SendMessageOptions.DontRequireReceiver );
            // Switching away here makes the motor and continue step happen only once.
            updateDelegate = Update_DoNothing;
        }
    }


    /// <summary>
    /// Called by name through Invoke in BeginEffectResponse, so renaming it means updating that
    /// string too.
    /// </summary>
    void EndForwardRoll()
    {
        Animator anim = liveSpellCaster.GetComponent<Animator>();

        if ( anim != null ) {
            anim.SetBool( "ForwardRoll", false );
        }
    }

    #endregion Private Instance Methods


    #region Overrides of EffectResponderALRITRA

    public override void BeginEffectResponse( EffectResponderImplantALRITRA implant, GameObject target, GameObject effect )
    {
        liveSpellCaster = implant;
        liveSpell = effect;

        liveSpellCaster.DisengageCharacterMotor();

        Animator anim = liveSpellCaster.GetComponent<Animator>();
        if ( anim != null ) {
            anim.SetBool( "ForwardRoll", true );
        }

        // After endForwardRoll seconds (0.8 by default), the flag is cleared, independent of the
        // dramaticPause timer.
        Invoke( "EndForwardRoll", endForwardRoll );

        // Setting startTime here makes the first LateUpdate measure from this call.
        startTime = Time.time;
        updateDelegate = Update_Active;
    }


    public override Transform GetConstraintTransform( EffectResponderImplantALRITRA implant, string constraintName )
    {
        switch ( constraintName ) {
            case "Casting Anchor":
                return implant.transform;

            default:
                return null;
        }
    }

    #endregion Overrides of EffectResponderALRITRA


    #region Overrides of ModPackCoreALRITRA

    protected override void Start()
    {
        // Fills in the idle delegate only when none is set, so a response begun before Start is
        // not overwritten.
        if ( updateDelegate == null ) updateDelegate = Update_DoNothing;
    }

    #endregion Overrides of ModPackCoreALRITRA
}
