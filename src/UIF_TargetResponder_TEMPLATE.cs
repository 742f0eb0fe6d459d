/*
 * Target responder for a fire hit on a character. It allows one active effect of its name per
 * implant. After a random delay it freezes the victim's motor, then restores it for a harmless
 * hit, or for a lethal one announces the death and destroys the victim.
 */
using UnityEngine;
using System;

[AddComponentMenu("")]
public class UIF_TargetResponder_TEMPLATE : EffectResponderALRITRA
{
    public class HierarchyPath {
        public static string Spine = "Bip01/Bip01 Pelvis/Bip01 Spine";
    }
    
    private EffectResponderImplantALRITRA victimImplant;
    private Animation victimAnim;

    public bool isLethal = true; // lethality can be switched off per instance
    
    /// <summary>
    /// A second hit with the same effect name is refused while one is still active on the implant.
    /// </summary>
    public override bool IsValidEffectResponder(EffectResponderImplantALRITRA implant, GameObject target) {
        return (implant.GetActiveEffectCountByName(effectName) == 0);
    }

    public override void BeginEffectResponse(EffectResponderImplantALRITRA implant, GameObject target, GameObject effect) {
        // Base sends OnContinueEffect to the effect right away; the reaction below runs on its own
        // delay.
        base.BeginEffectResponse(implant,target,effect);
        
        victimImplant = implant;
        if (victimImplant != null) {
            victimAnim = victimImplant.GetComponent<Animation>();
        }
        if (isLethal) {
            // The reaction starts between 0 and 1.25 s after the hit.
            Invoke("LethalFireReaction_CALLBACK", UnityEngine.Random.Range(0.0f, 1.25f));
        } else {
            Invoke("HarmlessFireReaction_CALLBACK", UnityEngine.Random.Range(0.0f, 1.25f));
        }
    }

    public override Transform GetConstraintTransform(EffectResponderImplantALRITRA implant, string constraintName)
    {
        switch (constraintName) {
        case "Anchor":
            Transform spineCENTER = implant.transform.Find(HierarchyPath.Spine);
            return (spineCENTER != null ? spineCENTER : implant.transform);
        default:
            return null;
        }
    }

    /* reaction to a harmless hit */
    void HarmlessFireReaction_CALLBACK() {
        if (victimImplant != null) {
            victimImplant.DisengageCharacterMotor();
        }
        if (victimAnim != null) {
        }
        Invoke("RestoreMotor_CALLBACK", 0.0f);
    }
    
    /* reaction to a lethal hit: the victim dies and is disposed of */
    void LethalFireReaction_CALLBACK() {
        if (victimImplant != null) {
            victimImplant.DisengageCharacterMotor();
        }
        // The kill message and disposal are scheduled only when the victim has an Animation
        // component.
        if (victimAnim != null) {
            float killRestTime = 0.0f;

            Invoke("KilledByFire_CALLBACK", killRestTime);
            // With killRestTime 0, the message shows immediately and the victim's object is
            // destroyed 1 to 2 s later.
            Invoke("CorpseDisposal_CALLBACK", killRestTime + UnityEngine.Random.Range(1.0f, 2.0f));
        }
    }
    
    void RestoreMotor_CALLBACK() {
        // re-engage engine on ragdolling npcs
        if (victimImplant != null) {
            victimImplant.EngageCharacterMotor();
        }
    }
    
    void KilledByFire_CALLBACK() {
        if (victimImplant != null) {
			ALRITRACore.DisplayTextMessage("<i>" + victimImplant.gameObject.name + "</i>, killed by fire");
        }
    }

    void CorpseDisposal_CALLBACK() {
        if (victimImplant != null) {
            Destroy(victimImplant.gameObject);
        }
    }
}
