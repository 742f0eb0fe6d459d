/*
 * Makes a character hit by the effect react after a random delay of up to 1.25 seconds.
 * BeginEffectResponse records the victim's implant, its Animation and the effect's
 * NamedEffectALRITRA, then schedules a lethal or a harmless reaction based on isLethal. Both
 * reactions stop the victim's motor and cut to a looping idle clip. The harmless one restores the
 * motor after one idle cycle. The lethal one spawns an optional reaction group, and after one idle
 * cycle it swaps the victim to a ragdoll and remounts the burning effect on it.
 */
using UnityEngine;

/// <summary>
/// Triggered when an effect is manifested on a target character.
/// </summary>
[AddComponentMenu( "" )]
public class UIF_TargetResponder_Constructor : ConstructorResponderBase
{
    #region Public Instance Fields

    public EffectGroupALRITRA reactionPrefab;
    /// <summary>
    /// Selects which reaction BeginEffectResponse schedules.
    /// </summary>
    public bool isLethal = true;

    #endregion Public Instance Fields


    #region Private Instance Fields

    private EffectResponderImplantALRITRA victimImplant;
    private Animation victimAnim;
    /// <summary>
    /// The effect's named-effect component; the lethal path changes its mount point.
    /// </summary>
    private NamedEffectALRITRA burningEffect;

    #endregion Private Instance Fields


    #region Private Instance Methods

    private void LethalFireReaction_CALLBACK()
    {
        if ( victimImplant != null ) {
            victimImplant.DisengageCharacterMotor();
        }

        if ( victimAnim != null ) {
            AnimationState idleState;
            float timeSum = 0f;

            // play idle clip on queued layer (this one doesn't wind up, it just cuts in)
            idleState = victimAnim.CrossFadeQueued( ClipNames.Idle, 0.3f, QueueMode.PlayNow );
            // Looping keeps the idle playing through the whole wait that follows.
            idleState.wrapMode = WrapMode.Loop;
            // The wait equals one idle clip length; for a 2-second clip, the death callback fires
            // 2 seconds after this reaction.
            timeSum += victimAnim[ ClipNames.Idle ].length;

            // Scheduled only inside this branch, so a victim without an Animation never reaches
            // the ragdoll step.
            Invoke( "DeathByFire_CALLBACK", timeSum );
        }

        if ( reactionPrefab != null && victimImplant != null ) {
            // Spawned at the victim's position at reaction time, not at the moment of the hit.
            EffectGroupALRITRA reaction = Instantiate( reactionPrefab, victimImplant.transform.position, Quaternion.identity );
            if ( reaction != null ) {
                reaction.InitEffectGroupInstance( this, "UIF Reaction (Constructor)", true );
            }
        }
    }


    private void HarmlessFireReaction_CALLBACK()
    {
        if ( victimImplant != null ) {
            victimImplant.DisengageCharacterMotor();
        }

        if ( victimAnim != null ) {
            AnimationState idleState;
            float timeSum = 0f;

            // play idle clip on queued layer (this one doesn't wind up, it just cuts in)
            idleState = victimAnim.CrossFadeQueued( ClipNames.Idle, 0.3f, QueueMode.PlayNow );
            idleState.wrapMode = WrapMode.Loop;
            timeSum += victimAnim[ ClipNames.Idle ].length;

            // Movement returns after one idle cycle has played.
            Invoke( "RestoreMotor_CALLBACK", timeSum );
        } else {
            // With no idle to play, movement comes back at once.
            Invoke( "RestoreMotor_CALLBACK", 0f );
        }
    }


    private void RestoreMotor_CALLBACK()
    {
        if ( victimImplant != null ) {
            victimImplant.EngageCharacterMotor();
        }
    }


    private void DeathByFire_CALLBACK()
    {
        if ( victimAnim != null ) {
            // Looked up on the Animation's object only after the wait, together with the check on
            // burningEffect.
            RagdollImplantALRITRA ragdoll = victimAnim.GetComponent<RagdollImplantALRITRA>();

            // we check ragdoll and burningEffect here, because we want to make sure both of these components are valid *after* the delay
            if ( ragdoll != null && burningEffect!=null ) {
                // The italic tags wrap the victim object's name in the on-screen message.
                ALRITRACore.DisplayTextMessage( "<i>"+victimAnim.gameObject.name+"</i>, killed by fire" );
                // The return value of SwapToRagdollAndDie becomes the burning effect's mount
                // point.
                burningEffect.mountPoint = ragdoll.SwapToRagdollAndDie();
            }
        }
    }
    #endregion Private Instance Methods


    #region Overrides of EffectResponderALRITRA

    public override bool IsValidEffectResponder( EffectResponderImplantALRITRA implant, GameObject target )
    {
        // Zero active copies is required, so one victim never has two of these effects at once.
        return implant.GetActiveEffectCountByName( effectName ) == 0;
    }


    public override void BeginEffectResponse( EffectResponderImplantALRITRA implant, GameObject target, GameObject effect )
    {
        // The base call runs first; the fields below are set after it.
        base.BeginEffectResponse( implant, target, effect );

        victimImplant = implant;
        if ( victimImplant != null ) {
            victimAnim = victimImplant.GetComponent<Animation>();
        }

        // effect is dereferenced directly, so it must not be null.
        burningEffect = effect.GetComponent<NamedEffectALRITRA>();

        if ( isLethal ) {
            // Unity's float Random.Range includes both ends, so the delay lies between 0 and 1.25
            // seconds.
            Invoke( "LethalFireReaction_CALLBACK", Random.Range( 0f, 1.25f ) );
        } else {
            Invoke( "HarmlessFireReaction_CALLBACK", Random.Range( 0f, 1.25f ) );
        }
    }


    public override Transform GetConstraintTransform( EffectResponderImplantALRITRA implant, string constraintName )
    {
        switch ( constraintName ) {
            case "Anchor":
                // Here "Anchor" resolves to the center anchor, while the Steamy Elements
                // constructor responder maps it to the base anchor.
                return implant.transform.Find( HierarchyPath.CenterAnchor );

            default:
                return null;
        }
    }

    #endregion Overrides of EffectResponderALRITRA
}
