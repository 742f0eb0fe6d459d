/*
 * Holds every named Sound in the game as a public field and gives them all one AudioSource. On
 * Awake, after the singleton setup in base.Awake, reflection walks the public fields and points
 * each Sound's source at this object's AudioSource, so all one-shot effects share it. The three
 * music Sounds are then marked as Music, which makes positional playback scale them by
 * musicVolumeMaster.
 */
using System.Reflection;
using UnityEngine;
using PRINOFEN;

public class SoundManager : Singleton<SoundManager>
{
    /// <summary>
    /// Volume factor for positional playback of SoundFX Sounds; only this class can set it.
    /// </summary>
    public static float soundVolumeMaster { get; private set; }

    /// <summary>
    /// Volume factor for positional playback of Music Sounds.
    /// </summary>
    public static float musicVolumeMaster { get; private set; }

    public Sound gamePlayMusic;
    public Sound bossMusic;
    public Sound ambienceMusic;

    public Sound touchSFX;

    public Sound collectedGemSound;
    public Sound collected_UI_GemLevelUPSound;
    public Sound collectedCoinSound, ReachTargetCoinSound;
    public Sound collectedSuperCoinSound;
    public Sound collectedOpenChestSound;

    public Sound axeHammer;
    public Sound criticalTap, increaseTapDamage, autoTap;
    public Sound richMobs;
    public Sound coinMultiplier;

    public Sound swordClash00;
    public Sound swordClash01;
    public Sound swordClash02, swordClash03, swordClash04, swordClash05;

    public Sound bossKillsHeroe;
    public Sound bossKillsLaughHeroe;
    public Sound bossTimesUpLaughHeroe;
    public Sound bossTimesUp_fx;

    public Sound timerAboutToRunOutSound;

    public Sound winOverBossSound;

    public Sound playerWooshSword00;
    public Sound playerWooshSword01;
    public Sound playerWooshSword02;
    public Sound playerWooshSword03;
    public Sound playerWooshSword04;
    public Sound playerTurnSound;

    public Sound playerScream00;
    public Sound playerScream01;
    public Sound playerScream02;
    public Sound playerScream03;
    public Sound playerScream04;
    public Sound playerScream05;
    public Sound playerScream06;

    public Sound coinSpawnBonusChest;

    public Sound tapBonusChest;

    public Sound enemySpawnedSound;
    public Sound enemyDiedSound;
    public Sound enemyNoticeSound;
    public Sound enemyAngryTowerWarningSound;
    public Sound enemyAngryTowerHitGroundSound;

    public Sound firstPlaceSound;
    public Sound secondPlaceSound;
    public Sound thirdPlaceSound;
    public Sound introMessageSound;
    public Sound BossFailSound;


    public Sound freeCashSound;

    public Sound upgradeHeroSound;
    public Sound infoAboutHeroSound;
    public Sound mixSpellsSound;
    public Sound powerAndSkillSound;
    public Sound skillToUseSound;
    public Sound fighterAttackSound;
    public Sound uiSelectSound;

    public Sound uiForwardTapSound;
    public Sound uiBackTapSound;
    public Sound uiNegativeapSound;
    public Sound uiBuyTapSound;
    public Sound uiScrollNextItemSound;
    public Sound uiConfirmPlaySound;

    float oldMusicVolumeMaster = -1;
    protected override void Awake()
    {
        base.Awake();

        // GetFields returns public fields only, so a Sound must be public to get its source; any
        // Sound added as a public field is covered with no further code.
        FieldInfo[] fields = GetType().GetFields();
        foreach (FieldInfo field in fields)
        {
            if (field.FieldType == typeof(Sound))
            {
                Sound sound = (Sound)field.GetValue(this);

                // This must happen before any Sound plays, because Play calls source.PlayOneShot
                // and PlayLoop reads source.loop.
                sound.source = GetComponent<AudioSource>();
            }
        }

        bossMusic.type = Sound.SoundType.Music;
        gamePlayMusic.type = Sound.SoundType.Music;
        ambienceMusic.type = Sound.SoundType.Music;
    }

    void ApplyMusicVolume()
    {
        // A music Sound whose PlayLoop has not run still points at the shared AudioSource, so
        // setting its volume affects every one-shot played through that source.
        bossMusic.source.volume = 0;
        ambienceMusic.source.volume = 1;
        gamePlayMusic.source.volume = 1;
    }

}
