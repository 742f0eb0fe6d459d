/*
 * Caster responder for the RingOfFire spell. Begin freezes the caster's motor and opens a warmup
 * spanning dramaticPause plus the spell's castingDuration. The coroutine tells the spell to
 * continue after the pause, then ends the warmup and restores the motor.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class ROF_CastingResponder_TEMPLATE : EffectResponderALRITRA
{
    public float dramaticPause;
    
    private EffectResponderImplantALRITRA liveSpellCaster;
    private GameObject liveSpellObject;
    
    private float castingDuration;
    private float warmupDuration;
    
    /// <summary>
    /// Must run before Start, because Casting_Routine reads the caster and spell object stored
    /// here.
    /// </summary>
    public override void BeginEffectResponse(EffectResponderImplantALRITRA implant, GameObject target, GameObject effect) {
        liveSpellCaster = implant;
        liveSpellObject = effect;
        castingDuration = GetCastingDuration(liveSpellObject);
        // Example: dramaticPause 0.5 and castingDuration 2 give a 2.5 s warmup; a total of 0 skips
        // the warmup calls.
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

    /// <summary>
    /// The motor is restored first; stopping the coroutine afterward keeps it from ending the
    /// warmup or re-engaging later.
    /// </summary>
    public override void InterruptEffectResponse(EffectResponderImplantALRITRA implant)
    {
        if (liveSpellCaster != null) {
            liveSpellCaster.EngageCharacterMotor();
        }
        base.InterruptEffectResponse(implant);
        StopAllCoroutines();
    }

    protected override void Start() {
        StartCoroutine(Casting_Routine());
    }
    
    IEnumerator Casting_Routine() {
        
        // With the example values, the spell continues 0.5 s after Start and the warmup ends 2 s
        // later.
        yield return new WaitForSeconds(dramaticPause);
        liveSpellObject.SendMessage("OnContinueEffect", SendMessageOptions.DontRequireReceiver);
        
        yield return new WaitForSeconds(castingDuration);
        if (warmupDuration > 0.0f) {
            liveSpellCaster.EndWarmupPhase(effectName, liveSpellObject);
        }
        liveSpellCaster.EngageCharacterMotor();
    }
    
	private static float GetCastingDuration(GameObject spellObject) {
		RingOfFire effectScript = spellObject.GetComponent<RingOfFire>();
		if (effectScript != null) {
			return effectScript.castingDuration;
		}
		return 0.0f;
	}
}
