using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class FB_CastingResponder_TEMPLATE : EffectResponderALRITRA
{
    public float dramaticPause;
    public float igniteTime;
    public float releaseTime;

    private EffectResponderImplantALRITRA liveSpellCaster;
    private GameObject liveSpellObject;
    
    private float warmupDuration;
    private float castingDuration;
    
    public override void BeginEffectResponse(EffectResponderImplantALRITRA implant, GameObject target, GameObject effect) {
        liveSpellCaster = implant;
        liveSpellObject = effect;
        castingDuration = GetCastingDuration(liveSpellObject);
        // Warmup covers the pause plus the casting time, e.g. a 0.5 s pause and a 2 s cast give
        // 2.5 s. When both are zero, no warmup phase is begun.
        warmupDuration = dramaticPause + castingDuration;
        
        liveSpellCaster.DisengageCharacterMotor();
        Animation castAnimENGINE = liveSpellCaster.GetComponent<Animation>();
        // since many types of responders share this code, it could be conceivable that some spell 
        // caster may not have any animation engine attached, so always branch on null
        if (castAnimENGINE != null) {
        }
        if (warmupDuration > 0.0f) {
            liveSpellCaster.BeginWarmupPhase(effectName, liveSpellObject, warmupDuration);
        }
        
    }

    public override Transform GetConstraintTransform(EffectResponderImplantALRITRA implant, string constraintName)
    {
        switch (constraintName) {
        
        case "FireBall Anchor":
            return implant.transform.Find("");
            
        // the root transform of the implant
        case "Casting Anchor":
            return implant.transform;
        default:
            return null;
        }
    }
        
    /// <summary>
    /// The motor is restored before the base class interrupts the effect and schedules destruction.
    /// Stopping the coroutine keeps it from later ending a warmup or re-engaging the motor, and
    /// cancelling the Invokes keeps ignite and release from firing for the interrupted spell.
    /// </summary>
    public override void InterruptEffectResponse(EffectResponderImplantALRITRA implant)
    {
        if (liveSpellCaster != null) {
            liveSpellCaster.EngageCharacterMotor();
        }
        base.InterruptEffectResponse(implant);
        StopAllCoroutines();
        CancelInvoke();
    }

    protected override void Start() {
        StartCoroutine(Casting_Routine()); // for a one-off coroutine
    }

    /// <summary>
    /// Order: pause, continue the effect, schedule ignite and release, wait out the casting time,
    /// then close the warmup.
    /// </summary>
    IEnumerator Casting_Routine() {
        
        yield return new WaitForSeconds(dramaticPause);
        liveSpellObject.SendMessage("OnContinueEffect", SendMessageOptions.DontRequireReceiver);
        // Both delays count from here, after the pause, e.g. a 1 s pause and igniteTime 0.3 fire
        // ignition 1.3 s into the response.
        Invoke("igniteFireball_CALLBACK", igniteTime);
        Invoke("releaseFireball_CALLBACK", releaseTime);
        yield return new WaitForSeconds(castingDuration);
        // Same condition as in BeginEffectResponse, so an end is sent only for a warmup that was
        // begun.
        if (warmupDuration > 0.0f) {
            liveSpellCaster.EndWarmupPhase(effectName, liveSpellObject);
        }
        liveSpellCaster.EngageCharacterMotor();
    }
    
	/// <summary>
	/// Returns zero when the spell object has no SpellEffectALRITRA, so the casting wait is skipped.
	/// </summary>
	private static float GetCastingDuration(GameObject spellObject) {
		SpellEffectALRITRA effectScript = spellObject.GetComponent<SpellEffectALRITRA>();
		if (effectScript != null) {
			return effectScript.castingDuration;
		}
		return 0.0f;
	}
    
    private void igniteFireball_CALLBACK () {
        liveSpellCaster.ManufactureActionEvent();
    }
    
    private void releaseFireball_CALLBACK () {
        liveSpellCaster.ManufactureReleaseEvent();
    }

}
