/*
 * Animates an enemy in response to taps and attack events, and plays a clash sound together with
 * an effect. OnEnable subscribes HitFunc to TapDamage.OnClicked and TriggerAttack to
 * Enemy.OnAttackAction, and OnDisable removes both, so the enemy reacts only while it is enabled.
 * Start caches the Animator and the SoundManager and FX_Manager singletons. HitFunc reads state on
 * the Enemy and TapDamage singletons to choose between ignoring a tap, freezing the enemy, or
 * playing a random hit reaction.
 */
using UnityEngine;

public class AnimationControlerEnemy : MonoBehaviour {
    [HideInInspector]
    public Animator animo;

    SoundManager _soundManagerInstance;
    FX_Manager fx_ManagerInstance;

    void OnEnable()
    {
        // OnEnable runs before Start assigns animo, so an event that arrives in between reaches
        // handlers while animo is still null. The handlers check animo for that reason.
        TapDamage.OnClicked += HitFunc;
        Enemy.OnAttackAction += TriggerAttack;
    }

    void OnDisable()
    {
        // Removing the handlers here stops the static events from calling into a disabled or
        // destroyed component.
        TapDamage.OnClicked -= HitFunc;
        Enemy.OnAttackAction -= TriggerAttack;
    }

    void Start()
    {
        animo = GetComponent<Animator>();

        _soundManagerInstance = SoundManager.Instance;
        fx_ManagerInstance = FX_Manager.Instance;
    }

    #region comics
    public void FrizeFunc()
    {
        if (animo)
        {
            animo.SetTrigger("TriggerFrize");
        }
    }

    public void TriggerAttack()
    {
        if (animo)
        {
            animo.SetTrigger("TriggerAttack01");
        }        
    }

    /// <summary>
    /// Unlike the guarded methods above, this method and the ones after it assume Start has already
    /// set animo.
    /// </summary>
    public void SlideFunc()
    {
        animo.SetTrigger("TriggerSlide");
    }

    public void TurnRightFunc()
    {
        animo.SetTrigger("TriggerTurnRight");
    }

    public void TurnLeftFunc()
    {
        animo.SetTrigger("TriggerTurnLeft");
    }

    public void RollFunc()
    {
        animo.SetTrigger("TriggerRoll");
    }

    public void JumpFunc()
    {
        animo.SetTrigger("TriggerJump");
    }

    public void SecondJumpFunc()
    {
        animo.SetTrigger("TriggerSecondJump");
    }

    public void IdleFunc()
    {
        animo.SetTrigger("TriggerIdle");
    }

    public void RunFunc()
    {
        animo.SetTrigger("TriggerRun");
    }

    public void StagePassFunc()
    {
        animo.SetTrigger("TriggerStagePass");
    }

    public void StagePassFail()
    {
        animo.SetTrigger("TriggerStageFail");
    }
    #endregion

    #region SOUNDS
    public void TriggerSoundClashSword()
    {
        // Range(0, 6) yields 0 to 5, one value per clash clip. Every case spawns the effect
        // through InstantiateFX before playing its clip.
        switch (Random.Range(0, 6))
        {
            case 0:
                fx_ManagerInstance.InstantiateFX();
                _soundManagerInstance.swordClash00.Play();
                break;
            case 1:
                fx_ManagerInstance.InstantiateFX();
                _soundManagerInstance.swordClash01.Play();
                break;
            case 2:
                fx_ManagerInstance.InstantiateFX();
                _soundManagerInstance.swordClash02.Play();
                break;
            case 3:
                fx_ManagerInstance.InstantiateFX();
                _soundManagerInstance.swordClash03.Play();
                break;
            case 4:
                fx_ManagerInstance.InstantiateFX();
                _soundManagerInstance.swordClash04.Play();
                break;
            case 5:
                fx_ManagerInstance.InstantiateFX();
                _soundManagerInstance.swordClash05.Play();
                break;
            default:
                break;
        }
    }
    #endregion

    public void HitFunc()
    {
        // While the boss is trying to kill the hero, taps produce no reaction at all.
        if (Enemy.Instance.bossIsTryingToKillHero)
        {
            return;
        }

        // While heroes are protected, a tap freezes the enemy instead of playing a hit.
        if (TapDamage.Instance.isProtectHeroes)
        {
            FrizeFunc();
            return;
        }

        if (animo)
        {
            // A 0 to 4 draw picks one of five hit triggers.
            switch (Random.Range(0, 5))
            {
                case 0:
                    animo.SetTrigger("HitTrigger00");
                    break;
                case 1:
                    animo.SetTrigger("HitTrigger01");
                    break;
                case 2:
                    animo.SetTrigger("HitTrigger02");
                    break;
                case 3:
                    animo.SetTrigger("HitTrigger03");
                    break;
                case 4:
                    animo.SetTrigger("HitTrigger04");
                    break;
                default:
                    break;
            }
        }        
    }

    public void DeathFunc()
    {
        animo.SetTrigger("TriggerDeath");
    }

    public void AttaackAnimationFunc(int attack_N)
    {
        // Maps 1 to 7 to fixed triggers, with 1 to 3 in reverse order: 1 gives TriggerAttack03 and
        // 3 gives TriggerAttack01. Any other value sets nothing.
        switch (attack_N)
        {
            case 1:
                animo.SetTrigger("TriggerAttack03");
                break;
            case 2:
                animo.SetTrigger("TriggerAttack02");
                break;
            case 3:
                animo.SetTrigger("TriggerAttack01");
                break;
            case 4:
                animo.SetTrigger("TriggerWalk");
                break;
            case 5:
                animo.SetTrigger("TriggerIdle");
                break;
            case 6:
                animo.SetTrigger("TriggerFireGun");
                break;
            case 7:
                animo.SetTrigger("HitTrigger");
                break;
            default:
                break;
        }
    }
}
