/*
 * Runs the game's opening sequence and keeps the stage number and the accumulated hero damage,
 * loading both from PlayerPrefs and writing them back on each change or when GlobalVars raises its
 * save event. Start is a coroutine that paces the logo, the black panels and the music on timers,
 * and blocks on the player name and the first-time tutorial before it clears isStarting. Other
 * scripts call HeroDPS and UpdateStageLevel, which refresh the on-screen texts. tempUIpopup holds
 * the single quit or rate popup, and Money checks it before opening menus.
 */
using UnityEngine;
using System.Collections;
using PRINOFEN;
using UnityEngine.SocialPlatforms;
using Leaderboards.Generic;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameManager : Singleton<GameManager>
{

    /// <summary>
    /// Current stage, 1 when nothing is saved; each UpdateStageLevel call raises it by one.
    /// </summary>
    public int stageLevel;
    public Text stageLevelText;
    public Text heroDPStxt;
    public Text tapDPStxt;
    public Text totalDPStxt;
    /// <summary>
    /// True from Start until the intro and the first-time tutorial are done; Money reads it so UI
    /// taps make no sound during the intro.
    /// </summary>
    public bool isStarting;
    public bool BossCanKillHeroes = false;
    public Image logoVontainer;
    public GameObject applicationQuitUIObj, applicationRateUIObj, Coins4RPChestObj;
    public GameObject blackPanel, blackPanelTBR;
    /// <summary>
    /// Raw sum of the hero damage added through HeroDPS; the texts show it divided by 5.
    /// </summary>
    int heroDps_val;
    public AnimParameterSetter animGold, animStage;

    public Color canBuyColor, canNotBuyColor;

    /// <summary>
    /// Read from the "Rate" key; RateUISetObj offers the rate popup only while it is below 2.
    /// </summary>
    public int rateGameVal;

    /// <summary>
    /// Holds the open quit or rate popup. Unity's null check becomes true once the popup is
    /// destroyed, so a new one may open after that.
    /// </summary>
    [HideInInspector]
    public GameObject tempUIpopup;

    Upgrades upgradesInstance;
    LeaderBoardSample leaderBoardSampleInstance;
    LevelManager levelManagerInstance;
    TutorialManager TutorialManagerInstance;
    SoundManager soundManagerInstance;
    // Use this for initialization
    IEnumerator Start()
    {

        // The gold and stage animators stay hidden through the intro and are shown at the end of
        // Start.
        animGold.gameObject.SetActive(false);
        animStage.gameObject.SetActive(false);
        //tutorial instance
        if (TutorialManager.Exists)
        {
            TutorialManagerInstance = TutorialManager.Instance;
        }

        // A missing key reads as 0, which lets the rate popup show.
        rateGameVal = PlayerPrefs.GetInt("Rate");

        soundManagerInstance = SoundManager.Instance;
        levelManagerInstance = LevelManager.Instance;
        leaderBoardSampleInstance = LeaderBoardSample.Instance;
        upgradesInstance = Upgrades.Instance;

        // Set before the waits so that Money's TurnOffUI stays silent while the intro runs.
        isStarting = true;
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        LoadFunc();
        TapDamage.Instance.isNewEnemy = true;

        // Intro timeline: the logo shows at 1 s, the panel hides and the music starts at 1.5 s,
        // and the logo goes off at 7 s, followed by the wait for a player name.
        yield return new WaitForSeconds(1.0f);

        logoVontainer.GetComponent<AnimParameterSetter>().Value = true;

        yield return new WaitForSeconds(0.5f);

        blackPanelTBR.SetActive(false);
        PrintDPS();
        // The ambience plays at half volume; PlayLoop changes nothing if the loop is already
        // playing.
        soundManagerInstance.ambienceMusic.PlayLoop(0.5f);

        yield return new WaitForSeconds(5.5f);

        logoVontainer.GetComponent<AnimParameterSetter>().Value = false;

        //wait for player to be introduced.
        while (leaderBoardSampleInstance.playerName == string.Empty)
        {
            // Polls once per frame until LeaderBoardSample has a non-empty player name; with no
            // name the intro never finishes and isStarting stays true.
            yield return null;
        }

        //reveal hero
        yield return new WaitForSeconds(0.5f);

        blackPanel.GetComponent<AnimParameterSetter>().Value = false;

        yield return new WaitForSeconds(1.0f);
        // The panel's parent is destroyed, so the panel cannot be used again after this.
        Destroy(blackPanel.transform.parent.gameObject);


        if (TutorialManager.Exists)
        {
            // This wait runs only when a TutorialManager exists; otherwise isStarting clears as
            // soon as the panel is gone.
            while (TutorialManagerInstance.isTutorialFirstTime)
            {
                yield return null;
            }
        }

        isStarting = false;

        yield return new WaitForSeconds(3.0f);

        animGold.gameObject.SetActive(true);
        animStage.gameObject.SetActive(true);
    }

    void OnEnable()
    {
        // Static events hold on to their handlers, so each += here is paired with a -= in
        // OnDisable to stop calls reaching a disabled or destroyed manager.
        Enemy.OnAttackAction += GetClicked;
        GlobalVars.OnSaveSkillTimesAction += SaveFunc;
        GlobalVars.OnLoadSkillTimeAction += LoadFunc;
        TapDamage.OnClicked += GetClicked;
        Money.OnUpdateCoins += GetClicked;
    }
    void OnDisable()
    {
        Enemy.OnAttackAction -= GetClicked;
        GlobalVars.OnSaveSkillTimesAction -= SaveFunc;
        GlobalVars.OnLoadSkillTimeAction -= LoadFunc;
        TapDamage.OnClicked -= GetClicked;
        Money.OnUpdateCoins -= GetClicked;
    }

    /// <summary>
    /// A new player starts at stage 1 with zero hero damage; this also runs when GlobalVars raises
    /// its load event.
    /// </summary>
    void LoadFunc()
    {
        stageLevel = PlayerPrefs.GetInt("stageLevel", 1);
        heroDps_val = PlayerPrefs.GetInt("heroDps_val", 0);
        PrintStageLevelOnScreen();
    }

    /// <summary>
    /// Runs on the GlobalVars save event; HeroDPS and UpdateStageLevel also write their own key at
    /// once.
    /// </summary>
    void SaveFunc()
    {
        PlayerPrefs.SetInt("heroDps_val", heroDps_val);
        PlayerPrefs.SetInt("stageLevel", stageLevel);
    }

    void GetClicked()
    {
    }

    /// <summary>
    /// Adds to the raw sum, saves it and redraws. For example, 10 and then 7 gives 17, which is
    /// shown as 3 DPS.
    /// </summary>
    public void HeroDPS(int _extraDPS)
    {
        heroDps_val += _extraDPS;
        PlayerPrefs.SetInt("heroDps_val", heroDps_val);
        PrintDPS();
    }
    public void UpdateStageLevel()
    {
        stageLevel++;
        // The coroutine is started by name and runs on LevelManager, so renaming UpdateLevelbg
        // breaks this call with no compile error.
        levelManagerInstance.StartCoroutine("UpdateLevelbg");
        PlayerPrefs.SetInt("stageLevel", stageLevel);
        PrintStageLevelOnScreen();
    }

    public void PrintDPS()
    {
        // Integer division drops the remainder: a raw sum of 17 shows 3 DPS Heroes, and with a tap
        // damage of 5 the total reads 8.
        heroDPStxt.text = (heroDps_val / 5).ToString()+" DPS Heroes";
        tapDPStxt.text = upgradesInstance.playerDamage.ToString()+" Tap Damage";
        totalDPStxt.text = ((heroDps_val / 5) + upgradesInstance.playerDamage).ToString();
    }

    void PrintStageLevelOnScreen()
    {
        stageLevelText.text = stageLevel.ToString();
    }

    public void RewardPlayer4ComeBack()
    {
        StartCoroutine(GiveComeBackReward());
    }

    IEnumerator GiveComeBackReward()
    {
        // The comeback chest is spawned 2 s after the request.
        yield return new WaitForSeconds(2.0f);
        // A throwaway object supplies a random yaw for the chest; it is destroyed once used.
        GameObject tempRotation = new GameObject();
        // The int overload of Random.Range gives a whole-degree yaw from 0 to 359.
        tempRotation.transform.Rotate(Vector3.up*Random.Range(0,360));
        // The position is a random x and z offset between -2 and 3, plus a quarter of the camera
        // position.
        Instantiate(Coins4RPChestObj, Vector3.zero + new Vector3(Random.Range(-2.0f, 3.0f), 0, Random.Range(-2.0f, 3.0f)) + Camera.main.transform.position / 4, tempRotation.transform.rotation);
        Destroy(tempRotation);
    }

    void Update()
    {
        // The quit popup opens only when no upgrade, ad or customization UI is up and no popup
        // exists yet.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //disable ural men hayem hir cheri privadin 
            if (HeroUpgradesUI.Exists || PlayerUpgradesUI.Exists || VideoAdUI.Exists || CustomizationUpgradesUI.Exists)
            {
                return;
            }
            if (tempUIpopup == null)
            {
                tempUIpopup = Instantiate(applicationQuitUIObj, Camera.main.transform.position, Camera.main.transform.rotation);
            }
        }
    }

    public void RateUISetObj()
    {
        // Needs no open popup and a saved rate value below 2; the UI checks that follow are the
        // same as those for the quit popup.
        if (tempUIpopup == null && rateGameVal < 2)
        {
            //disable ural men hayem hir cheri privadin 
            if (HeroUpgradesUI.Exists || PlayerUpgradesUI.Exists || VideoAdUI.Exists || CustomizationUpgradesUI.Exists)
            {
                return;
            }
            if (tempUIpopup == null)
            {
                tempUIpopup = Instantiate(applicationRateUIObj, Camera.main.transform.position, Camera.main.transform.rotation);
            }
        }
    }
}
