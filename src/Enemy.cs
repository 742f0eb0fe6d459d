/*
 * Runs a loop of one enemy at a time. Start waits out GameManager's start-up and spawns the first
 * enemy. TakeDamage lowers HP and starts Die at zero, which drops coins, counts the kill and
 * spawns the next enemy after nextEnemyDelay. A full stage of kills advances the stage through
 * GameManager, except on every bossEveryStages-th stage, where the next spawn is a boss. The
 * BossFight coroutine counts down bossTime and attacks heroes at intervals: a win advances the
 * stage, and a time-out replays it. tapDamageInstance.isNewEnemy is true from a death until the
 * next spawn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using PRINOFEN;

/// <summary>
/// The one enemy manager that outlives each enemy model: the current enemy's HP, its death and
/// drop, the next enemy's arrival, the stage advance and the timed boss fight every few stages.
/// </summary>
public class Enemy : Singleton<Enemy>
{
    /// <summary>
    /// Raised on each boss attack in AttackHeroes, even when the protect-heroes skill then stops
    /// the attack.
    /// </summary>
    public delegate void AttackAction();
    public static event AttackAction OnAttackAction;

    // Follows GameManager's saved stage level.
    public int enemyLevel = 1;
    // Background set for LevelManager, 1 to 3, changing every ten levels.
    public int enemyLevelStage_counter = 1;
    public bool isBoss;
    public bool stillBossFight;
    public bool bossIsTryingToKillHero;

    public int baseHP = 10;
    public int bossHPFactor = 5;
    public int enemiesPerStage = 10;
    // A boss closes every bossEveryStages-th stage.
    public int bossEveryStages = 5;
    public float bossTime = 30;
    public float bossAttackInterval = 10;
    public int coinsPerKill = 3;
    public float nextEnemyDelay = 1.5f;

    public GameObject[] enemyModels;
    public GameObject bossModel;
    public Transform enemyPosition;
    public GameObject coinObj;
    public Text hpText;
    public Text killsText;
    public Text bossTimerText;
    public Text titleCenterText;

    int hp, maxHP, kills;
    float bossTimeLeft;
    GameObject model;
    AnimationControlerEnemy modelAnimation;
    GameManager gameManagerInstance;
    SoundManager soundManagerInstance;
    TapDamage tapDamageInstance;

    protected override void Awake()
    {
        base.Awake();
        // The saved stage, or 1 when none is saved, sets the level before the first enemy's HP is
        // worked out.
        SetLevel(PlayerPrefs.GetInt("stageLevel", 1));
    }

    IEnumerator Start()
    {
        gameManagerInstance = GameManager.Instance;
        soundManagerInstance = SoundManager.Instance;
        tapDamageInstance = TapDamage.Instance;
        titleCenterText.transform.parent.gameObject.SetActive(false);
        bossTimerText.gameObject.SetActive(false);
        // The first enemy arrives once the start-up (logo, name, first tutorial) is over.
        yield return null;
        while (gameManagerInstance.isStarting)
            yield return null;
        soundManagerInstance.gamePlayMusic.PlayLoop(1);
        SpawnEnemy(false);
        soundManagerInstance.enemySpawnedSound.Play();
        tapDamageInstance.isNewEnemy = false;
    }

    void SetLevel(int level)
    {
        enemyLevel = level;
        // Worked examples: levels 1 to 10 give 1, 11 to 20 give 2, 21 to 30 give 3, and level 31
        // gives 30 / 10 % 3 + 1 = 1, so the set cycles.
        enemyLevelStage_counter = (level - 1) / 10 % 3 + 1;
    }

    void SpawnEnemy(bool boss)
    {
        if (model)
            Destroy(model);
        isBoss = boss;
        stillBossFight = boss;
        GameObject prefab = boss ? bossModel : enemyModels[Random.Range(0, enemyModels.Length)];
        model = Instantiate(prefab, enemyPosition.position, enemyPosition.rotation);
        modelAnimation = model.GetComponent<AnimationControlerEnemy>();
        // HP grows with the square of the level: with baseHP 10, level 3 gives 90, and a boss with
        // factor 5 gives 450.
        maxHP = baseHP * enemyLevel * enemyLevel * (boss ? bossHPFactor : 1);
        hp = maxHP;
        PrintInfo();
        if (boss)
        {
            soundManagerInstance.gamePlayMusic.StopLoop();
            soundManagerInstance.bossMusic.PlayLoop(1);
            UpdateTitleCenterText("Boss Fight!");
            // The coroutine is started by name so that EndBossFight can stop it by the same name.
            StartCoroutine("BossFight");
        }
    }

    public void TakeDamage(int damage)
    {
        // A dead enemy takes no more damage while the next one arrives.
        if (hp <= 0)
            return;
        hp -= damage;
        if (hp <= 0)
        {
            // Clamped so the HP text shows 0 rather than a negative value.
            hp = 0;
            StartCoroutine("Die");
        }
        PrintInfo();
    }

    void PrintInfo()
    {
        hpText.text = hp + " / " + maxHP;
        killsText.text = isBoss ? "Boss" : kills + " / " + enemiesPerStage;
    }

    IEnumerator Die()
    {
        tapDamageInstance.isNewEnemy = true;
        modelAnimation.DeathFunc();
        soundManagerInstance.enemyDiedSound.Play();
        for (int i = 0; i < coinsPerKill; i++)
            Instantiate(coinObj, enemyPosition.position + new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(0.5f, 2f), 0), Quaternion.identity);

        bool nextIsBoss = false;
        if (isBoss)
        {
            // Stops the countdown first, so a boss killed in time never reaches BossTimesUp.
            EndBossFight(true);
            NextStage();
        }
        else if (++kills >= enemiesPerStage)
        {
            // With bossEveryStages 5, the tenth kill on stage 5 brings the boss at the same level.
            // Killing the boss then calls NextStage, which moves play on to stage 6.
            if (enemyLevel % bossEveryStages == 0)
                nextIsBoss = true;
            else
                NextStage();
        }

        yield return new WaitForSeconds(nextEnemyDelay);
        SpawnEnemy(nextIsBoss);
        soundManagerInstance.enemySpawnedSound.Play();
        tapDamageInstance.isNewEnemy = false;
    }

    void NextStage()
    {
        kills = 0;
        gameManagerInstance.UpdateStageLevel();
        SetLevel(gameManagerInstance.stageLevel);
        UpdateTitleCenterText("Stage " + enemyLevel);
    }

    IEnumerator BossFight()
    {
        bossTimeLeft = bossTime;
        bossTimerText.gameObject.SetActive(true);
        // Counted in elapsed seconds. With bossTime 30 and interval 10, attacks come when 10 and
        // 20 seconds have passed, and also on the frame that reaches 30.
        float nextAttack = bossAttackInterval;
        bool warned = false;
        while (bossTimeLeft > 0)
        {
            yield return null;
            bossTimeLeft -= Time.deltaTime;
            // Rounding up shows 29.3 seconds as 30, and the Max keeps the last frame from showing
            // a negative.
            bossTimerText.text = Mathf.Ceil(Mathf.Max(bossTimeLeft, 0)).ToString();
            if (!warned && bossTimeLeft <= 5)
            {
                warned = true;
                soundManagerInstance.timerAboutToRunOutSound.Play();
            }
            if (bossTime - bossTimeLeft >= nextAttack)
            {
                // It advances by one interval per check, so a single frame starts at most one
                // attack.
                nextAttack += bossAttackInterval;
                StartCoroutine(AttackHeroes());
            }
        }
        // A time-out passes false, so the win sound and the stage-pass animation are skipped.
        EndBossFight(false);
        StartCoroutine(BossTimesUp());
    }

    IEnumerator AttackHeroes()
    {
        if (OnAttackAction != null)
            OnAttackAction();
        // The protect-heroes skill freezes the boss instead.
        if (tapDamageInstance.isProtectHeroes)
            yield break;
        bossIsTryingToKillHero = true;
        // Each attack kills only the first active hero that is still alive.
        foreach (GameObject hero in FighterManager.Instance.fighter)
        {
            Fighter fighter = hero.GetComponent<Fighter>();
            if (hero.activeSelf && !fighter.isKilled)
            {
                fighter.BossKillsHeroe();
                break;
            }
        }
        yield return new WaitForSeconds(1.5f);
        // Set back after 1.5 seconds, or earlier by EndBossFight.
        bossIsTryingToKillHero = false;
    }

    void EndBossFight(bool won)
    {
        StopCoroutine("BossFight");
        stillBossFight = false;
        bossIsTryingToKillHero = false;
        bossTimerText.gameObject.SetActive(false);
        soundManagerInstance.bossMusic.StopLoop();
        // The regular music comes back whether the fight was won or lost.
        soundManagerInstance.gamePlayMusic.PlayLoop(1);
        if (won)
        {
            soundManagerInstance.winOverBossSound.Play();
            modelAnimation.StagePassFunc();
        }
    }

    IEnumerator BossTimesUp()
    {
        tapDamageInstance.isNewEnemy = true;
        soundManagerInstance.bossTimesUp_fx.Play();
        soundManagerInstance.bossTimesUpLaughHeroe.Play();
        modelAnimation.StagePassFail();
        UpdateTitleCenterText("Time's up!");
        TutorialManager tutorial = TutorialManager.Instance;
        // The contextual tutorial plays only on the first failed boss fight, and the flag on
        // TutorialManager records it.
        if (!tutorial.isBossContextualTutorial)
        {
            tutorial.isBossContextualTutorial = true;
            tutorial.StartCoroutine("FailToKillBossTutorialContextual");
        }
        // The stage is played again from its first enemy.
        kills = 0;
        yield return new WaitForSeconds(nextEnemyDelay);
        // A regular enemy spawns at an unchanged level, because NextStage is not called on a
        // time-out.
        SpawnEnemy(false);
        tapDamageInstance.isNewEnemy = false;
    }

    public void UpdateTitleCenterText(string text)
    {
        titleCenterText.text = text;
        // Re-enabling the title replays its OnEnableUI animation.
        GameObject title = titleCenterText.transform.parent.gameObject;
        title.SetActive(false);
        title.SetActive(true);
        // Restarting the timer gives a new title its full 3 seconds, so an earlier timer cannot
        // hide it too soon.
        StopCoroutine("HideTitleCenterText");
        StartCoroutine("HideTitleCenterText");
    }

    IEnumerator HideTitleCenterText()
    {
        yield return new WaitForSeconds(3);
        titleCenterText.transform.parent.gameObject.SetActive(false);
    }
}
