/*
 * Runs one auto-attacking hero: it fires at the current enemy on a timer, levels up when the
 * player pays coins, and lies dead on a respawn countdown after a boss kills it. All of its
 * progress is saved in PlayerPrefs under keys that start with AI_CharacterName, so each hero needs
 * a distinct name. Start loads the saved stats. LoadFunc, raised through GlobalVars, then restores
 * the dead-or-alive state against GlobalVars.totalSeconds and starts either the FireShot loop or
 * the UpdateRespawnTime countdown. Coin changes refresh the upgrade button color, and PrintInfo
 * redraws the panel for the alive or the dead state.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using PRINOFEN;

public class Fighter : MonoBehaviour
{
    public string AI_CharacterName;
    public GameObject fieryBall;
    public Image heroProfileImage;
    public Image heroImageBar;
    public Button upgradeBtn;
    public Sprite TimeToRevivalSprt;
    public Image[] heroSkillsIcons;
    public Image[] heroSkillsBigIcons;
    public float damage;
    public int damageStart;
    public int nextDamageValue;
    public int level;
    public int fighterPrestige;
    /// <summary>
    /// Seconds left before a dead hero revives. TimeLeftToResetFunc counts it down each frame and
    /// SaveTimeFunc saves it.
    /// </summary>
    public float respawnTime = 200;
    /// <summary>
    /// Full respawn wait. respawnTime returns to this value on revival, and LoadFunc treats a saved
    /// respawnTime equal to it as a countdown that never started.
    /// </summary>
    public int respawnTimeStart = 200;
    public bool isKilled;
    public bool respawnTimeIsready;
    public int upgradePrice = 100;
    /// <summary>
    /// Seconds waited between shots in FireShot, so a larger value means slower fire.
    /// </summary>
    public float fireTime = 5;
    public int heroRealLevel = 1;
    public Text timeTextFront;
    public Text timeTextBack;
    public Text nameTextFront;
    public Text nameTextBack;
    public Text nameText;
    public Text heroUpgradesPriceText;
    public Text levelText;
    public Text damageText;
    public Text nextDamageText;
    public Text fighterPrestigeText;
    public GameObject levelProgressBarObj;
    public GameObject characterObj;
    public GameObject deadStatueObj;
    public int heroRealLevelIconCont;
    private int levelTarget = 100;
    private int upgradesIncreaseTapDamage;
    /// <summary>
    /// Persisted flag, 1 while the hero is dead and 0 otherwise. LoadFunc reads it to decide
    /// whether to resume a countdown.
    /// </summary>
    private int isKilledCounter;
    private Color canBuyColor = Color.white;
    private Color canNotBuyColor = new Color(0.412f, 0.298f, 0, 1);
    /// <summary>
    /// Upgrade progress in steps of 10. UpgradeLevel resets it at each multiple of 90, which raises
    /// heroRealLevel.
    /// </summary>
    private int barValue;
    private string niceTime;
    private AIAnimator aIAnimatorComp;

    private GlobalVars globalVarsInstance;
    private Money moneyInstance;
    private SoundManager soundManagerInstance;
    private CustomatizationManager customatizationManagerInstance;
    private Enemy enemyInstance;
    private FighterManager fighterManagerInstance;
    private GameManager gameManagerInstance;
    private IncreaseFromHeroSkills increaseFromHeroSkillsInstance;
    private Upgrades upgradesInstance;
    private TutorialManager tutorialManagerInstance;

   

    protected virtual void OnEnable()
    {
        // These handlers are subscribed here and removed in OnDisable, so a disabled hero gets no
        // coin, save or load events.
        Money.OnUpdateCoins += CheckUpgradesFunc;
        GlobalVars.OnSaveSkillTimesAction += SaveTimeFunc;
        GlobalVars.OnLoadSkillTimeAction += LoadFunc;
    }

    protected virtual void OnDisable()
    {
        Money.OnUpdateCoins -= CheckUpgradesFunc;
        GlobalVars.OnLoadSkillTimeAction -= LoadFunc;
        GlobalVars.OnSaveSkillTimesAction -= SaveTimeFunc;
    }

    protected virtual void Start()
    {
        tutorialManagerInstance = TutorialManager.Instance;
        upgradesInstance = Upgrades.Instance;
        increaseFromHeroSkillsInstance = IncreaseFromHeroSkills.Instance;

        globalVarsInstance = GlobalVars.Instance;
        moneyInstance = Money.Instance;
        soundManagerInstance = SoundManager.Instance;
        customatizationManagerInstance = CustomatizationManager.Instance;
        enemyInstance = Enemy.Instance;
        fighterManagerInstance = FighterManager.Instance;
        gameManagerInstance = GameManager.Instance;
        aIAnimatorComp = GetComponentInChildren<AIAnimator>();

        if (AI_CharacterName == null)
        {
            Debug.LogError("Character No Name - " + AI_CharacterName);
        }
        // Keys are the character name plus the field name. A missing key returns the field's
        // current value as the default, except for the first three reads, which fall back to 0.
        upgradesIncreaseTapDamage = PlayerPrefs.GetInt(AI_CharacterName + "upgradesIncreaseTapDamage");
        isKilledCounter = PlayerPrefs.GetInt(AI_CharacterName + "isKilledCounter");
        heroRealLevelIconCont = PlayerPrefs.GetInt(AI_CharacterName + "heroRealLevelIconCont");
        damage = PlayerPrefs.GetFloat(AI_CharacterName + "damage", damage);
        upgradePrice = PlayerPrefs.GetInt(AI_CharacterName + "upgradePrice", upgradePrice);
        level = PlayerPrefs.GetInt(AI_CharacterName + "level", level);
        fighterPrestige = PlayerPrefs.GetInt(AI_CharacterName + "fighterPrestige", fighterPrestige);
        fireTime = PlayerPrefs.GetFloat(AI_CharacterName + "fireTime", fireTime);
        heroRealLevel = PlayerPrefs.GetInt(AI_CharacterName + "heroRealLevel", heroRealLevel);
        barValue = PlayerPrefs.GetInt(AI_CharacterName + "barValue", barValue);
        // Derives nextDamageValue from the loaded level and damage, so the first PrintInfo shows a
        // correct next bonus.
        Nextdamage();
    }

    /// <summary>
    /// Restores the death state after a load. It reads globalVarsInstance and isKilledCounter,
    /// which Start sets, so Start must have run first. Example: a saved respawnTime of 150 with
    /// totalSeconds 40 leaves 110 seconds on the countdown, while totalSeconds 160 revives the hero
    /// at once.
    /// </summary>
    private void LoadFunc()
    {
        respawnTime = PlayerPrefs.GetFloat(AI_CharacterName + "respawnTime", respawnTimeStart);
        float savedRespawnTime = PlayerPrefs.GetFloat(AI_CharacterName + "respawnTime", respawnTimeStart);
        heroRealLevelIconCont = PlayerPrefs.GetInt(AI_CharacterName + "heroRealLevelIconCont");


        if (isKilledCounter == 1)
        {
            if (globalVarsInstance.totalSeconds > savedRespawnTime)
            {
                isKilled = false;
                PlayerPrefs.SetInt(AI_CharacterName + "isKilledCounter", 0);
            }
            else
            {
                // A saved value equal to respawnTimeStart marks a countdown that never began, so
                // the hero is revived instead of waiting the full time.
                if (savedRespawnTime == respawnTimeStart)
                {
                    isKilled = false;
                    PlayerPrefs.SetInt(AI_CharacterName + "isKilledCounter", 0);
                    SetHeroe();
                    return;
                }
                respawnTime = savedRespawnTime;
                respawnTime -= globalVarsInstance.totalSeconds;
                isKilled = true;
                PlayerPrefs.SetInt(AI_CharacterName + "isKilledCounter", 1);
                // Stopping by name first keeps a single countdown running if LoadFunc is raised
                // more than once.
                StopCoroutine("UpdateRespawnTime");
                StartCoroutine("UpdateRespawnTime");
            }
        }
        SetHeroe();
    }
    /// <summary>
    /// Saves only respawnTime. The dead flag is saved at each place where it changes.
    /// </summary>
    private void SaveTimeFunc()
    {
        PlayerPrefs.SetFloat(AI_CharacterName + "respawnTime", respawnTime);
    }
    /// <summary>
    /// Restarting the coroutine makes a burst of coin updates refresh the button once, 0.25 seconds
    /// after the last update.
    /// </summary>
    private void CheckUpgradesFunc()
    {
        StopCoroutine("CheckPrices");
        StartCoroutine("CheckPrices");
    }

    IEnumerator CheckPrices()
    {
        yield return new WaitForSeconds(0.25f);
        // Skips the refresh if the hero was hidden during the wait.
        if (!gameObject.activeSelf)
        {
            yield break;
        }

        if (!isKilled && HeroUpgradesUI.Exists && upgradeBtn != null)
        {
            // Coins equal to the price can buy, as UpgradeLevel accepts equality.
            if (moneyInstance.coins >= upgradePrice)
            {
                upgradeBtn.image.color = canBuyColor;
            }
            else
            {
                upgradeBtn.image.color = canNotBuyColor;
            }
        }
        
    }

    /// <summary>
    /// Chooses what is visible from level and isKilled. Level 0 hides the whole hero, an alive hero
    /// shows its character and starts firing, and a dead hero shows the statue and stops firing.
    /// Restarting FireShot by name keeps only one firing loop.
    /// </summary>
    private void SetHeroe()
    {
        if (level == 0)
        {
            gameObject.SetActive(false);
            StopCoroutine("FireShot");
        }
        else
        {
            if (!isKilled)
            {
                upgradesIncreaseTapDamage = 0;
                characterObj.SetActive(true);
                deadStatueObj.SetActive(false);
                StopCoroutine("FireShot");
                StartCoroutine("FireShot");
            }
            else
            {
                upgradesIncreaseTapDamage = PlayerPrefs.GetInt(AI_CharacterName + "upgradesIncreaseTapDamage");
                characterObj.SetActive(false);
                deadStatueObj.SetActive(true);
                StopCoroutine("FireShot");
            }
        }
    }

    /// <summary>
    /// Restarting by name means repeated calls within the one-second delay lead to a single death.
    /// </summary>
    public void BossKillsHeroe()
    {
        StopCoroutine("BossKillHeroe");
        StartCoroutine("BossKillHeroe");
    }

    private IEnumerator BossKillHeroe()
    {
        yield return new WaitForSeconds(1);
        upgradesIncreaseTapDamage = 0;
        StopCoroutine("FireShot");
        isKilled = true;
        PlayerPrefs.SetInt(AI_CharacterName + "isKilledCounter", 1);
        // With respawnTimeStart 200 the countdown starts at 199, a value LoadFunc can tell apart
        // from the untouched 200.
        respawnTime = respawnTimeStart - 1;
        SaveTimeFunc();
        characterObj.SetActive(false);
        deadStatueObj.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        soundManagerInstance.bossKillsHeroe.Play();

        StopCoroutine("UpdateRespawnTime");
        StartCoroutine("UpdateRespawnTime");
    }

    /// <summary>
    /// Adds the precomputed increment, then scales the total by allExtraDamage. Example: damage 10,
    /// nextDamageValue 6 and allExtraDamage 0.1 give 16, then 17.6. The result stays within 1 to
    /// 2e9, below int.MaxValue, so the (int) casts in FireShot and Nextdamage cannot overflow.
    /// </summary>
    private void UpgradeDamage()
    {
        damage += nextDamageValue;
        damage += damage * customatizationManagerInstance.allExtraDamage;
        if (damage <= 0)
        {
            damage = 1;
        }
        else if (damage >= 2e+09f)
        {
            damage = 2e+09f;
        }
        PlayerPrefs.SetFloat(AI_CharacterName + "damage", damage);
    }

    /// <summary>
    /// A positive x lengthens the wait between shots, and the new value is stored in PlayerPrefs.
    /// </summary>
    protected virtual void UpgradeFireTime(float x)
    {
        fireTime += x;
        PlayerPrefs.SetFloat(AI_CharacterName + "fireTime", fireTime);
    }

    /// <summary>
    /// One attack cycle. It waits fireTime plus a random 0 to 1 second and plays the attack
    /// animation. After 0.25 seconds it spawns the fireball one unit above the hero, and 0.45
    /// seconds later it deals damage and removes the ball. If no enemy exists, the cycle only
    /// waits. It restarts itself while the hero is alive, so a death ends the loop after the
    /// current cycle unless the loop is stopped by name.
    /// </summary>
    private IEnumerator FireShot()
    {
        yield return new WaitForSeconds(fireTime + UnityEngine.Random.Range(0, 1f));
        if (Enemy.Exists)
        {
            aIAnimatorComp.TriggerAttack();
            

            yield return new WaitForSeconds(0.25f);

            GameObject tempFireBall = Instantiate(fieryBall, transform.position + Vector3.up, Quaternion.identity);

            yield return new WaitForSeconds(0.45f);

            // Damage is truncated to an int, so 17.6 deals 17.
            enemyInstance.TakeDamage((int)damage);
            Destroy(tempFireBall.gameObject);
        }

        
        if (!isKilled)
        {
            StopCoroutine("FireShot");
            StartCoroutine("FireShot");
        }
        
    }

    /// <summary>
    /// A dead hero uses this button to spend 25 gems and halve the remaining wait, for example from
    /// 150 seconds to 75. An alive hero spends upgradePrice coins for one level. Nothing changes
    /// when the player cannot pay.
    /// </summary>
    public  virtual void UpgradeLevel()
    {
        if (isKilled)
        {
            if (moneyInstance.gems >= 25)
            {
                moneyInstance.UpdateGems(-25);
                respawnTime /= 2;
            }
            else
            {
                Debug.Log("Not enough Gems !!");
            }
            return;
        }
        if (moneyInstance.coins >= upgradePrice)
        {
            if (tutorialManagerInstance.tutorialState == TutorialManager.TutorialState.Tut_2_Sample)
            {
                tutorialManagerInstance.UpdateTutState(TutorialManager.TutorialState.Tut_3_Sample);
            }

            // A level 0 hero is inactive. It must be activated before FireShot is started below,
            // because Unity cannot start a coroutine on an inactive object.
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                fighterManagerInstance.CheckNextHero();
                HeroUpgradesUI.Instance.UnlockNextHeroFunc();
                heroProfileImage.color = Color.white;
            }
            soundManagerInstance.uiBuyTapSound.Play();
            moneyInstance.UpdateCoins(-upgradePrice);

            level++;
            barValue += 10;

            // Starting from 0, every ninth purchase reaches 90, which resets the bar and raises
            // heroRealLevel by one.
            if (barValue % 90 == 0)
            {
                barValue = 0;
                heroRealLevel++;
                PlayerPrefs.SetInt(AI_CharacterName + "heroRealLevel", heroRealLevel);
                moneyInstance.GemAnimationOnLevelUp();
                CheckHeroLevel();
            }
            PlayerPrefs.SetInt(AI_CharacterName + "barValue", barValue);
            PlayerPrefs.SetInt(AI_CharacterName + "level", level);
            // The price uses the damage from before this upgrade, because UpgradeDamage runs after
            // it. For example, level 2, price 100, damage 10 gives 6+100+50=156.
            // The sum is capped before the cast, so a value past the int range cannot wrap.
            upgradePrice = (int)Mathf.Min(1.5f * level * level + upgradePrice + 5f * damage, 2e+09f);
            UpgradeDamage();
            if (upgradePrice < 50)
            {
                upgradePrice = 50;
            }
            else if (upgradePrice >= 2000000000)
            {
                upgradePrice = 2000000000;
            }

            StopCoroutine("FireShot");
            StartCoroutine("FireShot");

            PlayerPrefs.SetInt(AI_CharacterName + "upgradePrice", upgradePrice);
            // nextDamageValue still holds the increment just applied, so HeroDPS receives this
            // upgrade's gain before Nextdamage computes the next one.
            gameManagerInstance.HeroDPS(nextDamageValue);
            Nextdamage();
            PrintInfo();
        }
    }

    /// <summary>
    /// Maps the milestone hero levels 2, 3, 5, 6, 10, 20, 50, 100 and 200 to icon counts 1 to 9.
    /// Any other level keeps the previous count, so the same icon is lit again. The icon index is
    /// the count minus one, which needs a count of at least 1; that holds once level 2 has been
    /// reached here.
    /// </summary>
    private void CheckHeroLevel()
    {
        switch (heroRealLevel)
        {
            case 2:
                heroRealLevelIconCont = 1;
                PlayerPrefs.SetInt(AI_CharacterName + "heroRealLevelIconCont", heroRealLevelIconCont);
                break;
            case 3:
                heroRealLevelIconCont = 2;
                PlayerPrefs.SetInt(AI_CharacterName + "heroRealLevelIconCont", heroRealLevelIconCont);
                break;
            case 5:
                heroRealLevelIconCont = 3;
                PlayerPrefs.SetInt(AI_CharacterName + "heroRealLevelIconCont", heroRealLevelIconCont);
                break;
            case 6:
                heroRealLevelIconCont = 4;
                PlayerPrefs.SetInt(AI_CharacterName + "heroRealLevelIconCont", heroRealLevelIconCont);
                break;
            case 10:
                heroRealLevelIconCont = 5;
                PlayerPrefs.SetInt(AI_CharacterName + "heroRealLevelIconCont", heroRealLevelIconCont);
                break;
            case 20:
                heroRealLevelIconCont = 6;
                PlayerPrefs.SetInt(AI_CharacterName + "heroRealLevelIconCont", heroRealLevelIconCont);
                break;
            case 50:
                heroRealLevelIconCont = 7;
                PlayerPrefs.SetInt(AI_CharacterName + "heroRealLevelIconCont", heroRealLevelIconCont);
                break;
            case 100:
                heroRealLevelIconCont = 8;
                PlayerPrefs.SetInt(AI_CharacterName + "heroRealLevelIconCont", heroRealLevelIconCont);
                break;
            case 200:
                heroRealLevelIconCont = 9;
                PlayerPrefs.SetInt(AI_CharacterName + "heroRealLevelIconCont", heroRealLevelIconCont);
                break;
        }

        heroSkillsIcons[heroRealLevelIconCont - 1].color = Color.white;
        heroSkillsBigIcons[heroRealLevelIconCont - 1].color = Color.white;
        UpgradeHeroSkill();
    }

    /// <summary>
    /// Empty here. Subclasses can override it to apply a hero skill after each real level-up.
    /// </summary>
    protected virtual void UpgradeHeroSkill()
    {

    }

    /// <summary>
    /// Computes the increment for the next upgrade, about 1.15 × level² + damageStart, as the
    /// difference of truncated ints. Example: level 2, damageStart 5 and damage 10 give (int)19.6 =
    /// 19, so nextDamageValue is 9. The result is never below 1.
    /// </summary>
    private void Nextdamage()
    {
        int calcNextDamage = ((int)(1.15f * level * level + damageStart + damage));
        nextDamageValue = calcNextDamage - (int)damage;
        if (nextDamageValue <= 0)
        {
            nextDamageValue = 1;
        }
    }


    /// <summary>
    /// Per-frame step of the respawn countdown. While the hero is alive it only keeps respawnTime
    /// at the full wait.
    /// </summary>
    private void TimeLeftToResetFunc()
    {
        if (!isKilled)
        {
            respawnTime = respawnTimeStart;
            SaveTimeFunc();

            return;
        }
        respawnTime -= Time.deltaTime;

        // Revival restores the visuals and firing, stops this countdown coroutine, and refreshes
        // the panel and the button color.
        if (respawnTime <= 0)
        {
            isKilled = false;
            PlayerPrefs.SetInt(AI_CharacterName + "isKilledCounter", 0);
            respawnTime = respawnTimeStart;
            respawnTimeIsready = false;
            characterObj.SetActive(true);
            deadStatueObj.SetActive(false);
            StopCoroutine("UpdateRespawnTime");
            StopCoroutine("FireShot");
            StartCoroutine("FireShot");
            PrintInfo();
            CheckUpgradesFunc();
            upgradesIncreaseTapDamage = PlayerPrefs.GetInt(AI_CharacterName + "upgradesIncreaseTapDamage");
        }
        else
        {
            niceTime = PrintTimeSpan(respawnTime);
            // Only the dead branch of PrintInfo sets respawnTimeIsready, so the panel refreshes
            // every frame only after it has shown the dead view.
            if (respawnTimeIsready)
            {
                PrintInfo();
            }
            // Saves whenever the whole seconds are a multiple of 60. That is every frame from
            // 180.99 down to 180.0, and again below 1 second, so a reload loses little time.
            if ((int)respawnTime % 60 == 0)
            {
                SaveTimeFunc();
            }
        }
    }

    /// <summary>
    /// Formats seconds for display: 45.7 gives 45s, 125 gives 2m:05s, and 3725 gives 1h:02m:05s.
    /// TimeSpan.Hours drops whole days, so waits of 24 hours or more lose that part.
    /// </summary>
    string PrintTimeSpan(float seconds)
    {
        TimeSpan t = TimeSpan.FromSeconds(seconds);
        string answer;
        if (t.Minutes < 1)
        {
            answer = string.Format("{0}s", t.Seconds);
        }
        else if (t.Hours < 1)
        {
            answer = string.Format("{0}m:{1:D2}s", t.Minutes, t.Seconds);
        }
        else
        {
            answer = string.Format("{0}h:{1:D2}m:{2:D2}s", t.Hours, t.Minutes, t.Seconds);
        }
        return answer;
    }

    /// <summary>
    /// Runs every frame until it is stopped by name, which happens on revival.
    /// </summary>
    private IEnumerator UpdateRespawnTime()
    {
        while (true)
        {
            if(isKilled)
            {
                TimeLeftToResetFunc();
            }
            yield return null;
        }
    }

    /// <summary>
    /// Redraws the hero panel only when a HeroUpgradesUI exists.
    /// </summary>
    public void PrintInfo()
    {
        if (HeroUpgradesUI.Exists)
        {
            levelText.text = heroRealLevel.ToString();

            if (isKilled)
            {
                if (damageText != null)
                {
                    nameText.text = "Dead Hero";
                    damageText.text = "Revival: " + niceTime;
                    nextDamageText.text = "- 50% Time";
                    if (heroUpgradesPriceText != null)
                    {
                        heroUpgradesPriceText.text = "25 GEMS";
                    }

                    // Bar width is 5 × respawnTime / respawnTimeStart. With respawnTimeStart 200,
                    // 200 seconds left gives 5 and 100 gives 2.5, so the bar shrinks as the
                    // countdown runs.
                    float timeLeftScaled = 100 * respawnTime;
                    levelProgressBarObj.transform.localScale = new Vector3(timeLeftScaled * 0.05f / respawnTimeStart, levelProgressBarObj.transform.localScale.y, levelProgressBarObj.transform.localScale.z);
                    // The panel three parents up moves to the origin while the hero is dead and to
                    // y 274 while alive.
                    levelProgressBarObj.transform.parent.parent.parent.transform.localPosition = Vector3.zero;

                    upgradeBtn.image.color = Color.red;
                    heroProfileImage.color = canNotBuyColor;
                    // From now on, TimeLeftToResetFunc refreshes this view each frame.
                    respawnTimeIsready = true;
                }
            }
            else
            {              
                if (nameText.text != AI_CharacterName)
                {
                    nameText.text = AI_CharacterName;
                }
                heroProfileImage.color = Color.white;
                levelProgressBarObj.transform.parent.parent.parent.transform.localPosition = new Vector3(0, 274, 0);
                // The displayed DPS is one shot's damage over fireTime, the wait between shots.
                damageText.text = "DPS - " + (damage / fireTime).ToString();
                nextDamageText.text = "+ " + (nextDamageValue / fireTime) + " DPS";
                if (heroUpgradesPriceText != null)
                {
                    heroUpgradesPriceText.text = upgradePrice.ToString();
                }
                // Bar width grows 0.5 per upgrade, from 0 up to 4 at barValue 80, before the reset
                // at 90.
                levelProgressBarObj.transform.localScale = new Vector3((barValue * 0.05f), levelProgressBarObj.transform.localScale.y, levelProgressBarObj.transform.localScale.z);
            }
        }        
    }

}
