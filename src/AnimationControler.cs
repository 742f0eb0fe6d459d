/*
 * Drives the player's Animator through named triggers and plays sword whoosh sounds. Start caches
 * the GameManager and SoundManager singletons and the Animator, so a call made before Start runs
 * has no references to use. Most public methods set a single trigger. TriggerAttack and
 * TriggerSoundWoosh instead draw at random among five variants, and HitFunc does nothing.
 */
using UnityEngine;
using PRINOFEN;

public class AnimationControler : Singleton<AnimationControler>
{
    [HideInInspector]
    public Animator animo;

    SoundManager soundManagerInstance;
    GameManager gameManagerInstance;

    void Start()
    {
        gameManagerInstance = GameManager.Instance;
        soundManagerInstance = SoundManager.Instance;

        animo = GetComponent<Animator>();
    }

    #region SOUNDS

    public void TriggerSoundWoosh()
    {
        // No whoosh plays while the game manager reports isStarting.
        if (gameManagerInstance.isStarting)
        {
            return;
        }
        
        // Random.Range with int arguments excludes the upper bound, so it returns 0 to 4. Each
        // value picks one of five clips, and the default branch is never reached.
        switch (Random.Range(0, 5))
        {
            case 0:
                soundManagerInstance.playerWooshSword00.Play();
                break;
            case 1:
                soundManagerInstance.playerWooshSword01.Play();
                break;
            case 2:
                soundManagerInstance.playerWooshSword02.Play();
                break;
            case 3:
                soundManagerInstance.playerWooshSword03.Play();
                break;
            case 4:
                soundManagerInstance.playerWooshSword04.Play();
                break;
            default:
                break;
        }
    }
    #endregion

    #region ZALREZO FUNCTIONSf
    public void TriggerWinBeforeBoss()
    {
        animo.SetTrigger("WinBeforeBoss");
    }

    public void TriggerWin()
    {
        animo.SetTrigger("Win");
    }

    public void TriggerAttack()
    {
        // The same 0 to 4 draw picks one of TriggerAttack00 through TriggerAttack04.
        switch (Random.Range(0, 5))
        {
            case 0:
                animo.SetTrigger("TriggerAttack00");
                break;
            case 1:
                animo.SetTrigger("TriggerAttack01");
                break;
            case 2:
                animo.SetTrigger("TriggerAttack02");
                break;
            case 3:
                animo.SetTrigger("TriggerAttack03");
                break;
            case 4:
                animo.SetTrigger("TriggerAttack04");
                break;
            default:
                break;
        }
    }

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

    public void HitFunc()
    {

    }

    public void DeathFunc()
    {
        animo.SetTrigger("TriggerDeath");
    }
    #endregion
}
