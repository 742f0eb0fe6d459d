using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class EQR_CastingResponder_TEMPLATE : EffectResponderALRITRA
{
    public float dramaticPause;
    
    private EffectResponderImplantALRITRA liveSpellCaster;
    private GameObject liveSpellObject;
    
    /// <summary>
    /// The pause coroutine reads these fields, so they must be set before the pause ends. The motor
    /// stays off until then.
    /// </summary>
    public override void BeginEffectResponse(EffectResponderImplantALRITRA implant, GameObject target, GameObject effect) {
        liveSpellCaster = implant;
        liveSpellObject = effect;
        
        liveSpellCaster.DisengageCharacterMotor();
        AnimationState castAnimSTATE;
        Animation castAnimENGINE = liveSpellCaster.GetComponent<Animation>();
        // since many types of responders share this code, it could be conceivable that some spell 
        // caster may not have any animation engine attached, so always branch on null
        if (castAnimENGINE != null) {
            // PlayNow starts the cross-fade at once instead of queuing it behind the current clip.
            // WrapMode.Once keeps the cast clip from looping.
            castAnimSTATE = castAnimENGINE.CrossFadeQueued("ArmsWideSummoning", 0.25f, QueueMode.PlayNow);
            castAnimSTATE.wrapMode = WrapMode.Once;
        }
    }

    public override Transform GetConstraintTransform(EffectResponderImplantALRITRA implant, string constraintName)
    {
        switch (constraintName) {
        
        // this effect responder defines only one constraint point - the root transform of the implant
        case "Casting Anchor":
            return implant.transform;
        default:
            return null;
        }
    }
        
    protected override void Start() {
        StartCoroutine(DramaticPause_Routine(dramaticPause));
    }
    
    /// <summary>
    /// The motor is re-engaged before the effect is told to continue. DontRequireReceiver avoids an
    /// error when nothing handles the message.
    /// </summary>
    IEnumerator DramaticPause_Routine(float pauseDuration) {
        yield return new WaitForSeconds(pauseDuration);
        liveSpellCaster.EngageCharacterMotor();
        liveSpellObject.SendMessage("OnContinueEffect", SendMessageOptions.DontRequireReceiver);
    }
}
