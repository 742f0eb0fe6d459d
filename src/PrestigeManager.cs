/*
 * Runs a prestige reset. Once the player level reaches 300, the prestige count goes up and a
 * coroutine wipes saved progress, writes back only the values kept across a prestige, awards
 * relics from the enemy level, plays a win shot and reloads the current scene two seconds later.
 * Start restores the relic and prestige counts from PlayerPrefs and caches the singletons that
 * UpdatePrestige and the coroutine use, so UpdatePrestige must not run before Start.
 */
using UnityEngine;
using System.Collections;

public class PrestigeManager : PRINOFEN.Singleton<PrestigeManager>
{
    public int relics;
    public int prestige;
    public SmoothFollowCS allanFordComp;
    private Money moneyInstance;
    private GameManager gameManagerInstance;
    private Upgrades upgradesInstance;
    private SoundManager soundManagerInstance;
    private FighterManager fighterManagerInstance;
    private Enemy enemyInstance;
    private SmoothFollowCS camComponent;
    private CustomatizationManager customatizationManagerInstance;
    private PlayerUpgradesUI playerUpgradesUIInstance;
    private LeaderBoardSample leaderBoardSampleInstance;
    private AnimationControler animationControlerInstance;
    private float tempRelics;

    void Start()
    {
        relics = PlayerPrefs.GetInt("relics");
        camComponent = Camera.main.GetComponent<SmoothFollowCS>();
        prestige = PlayerPrefs.GetInt("prestige");
        soundManagerInstance = SoundManager.Instance;
        moneyInstance = Money.Instance;
        gameManagerInstance = GameManager.Instance;
        upgradesInstance = Upgrades.Instance;
        fighterManagerInstance = FighterManager.Instance;
        enemyInstance = Enemy.Instance;
        customatizationManagerInstance = CustomatizationManager.Instance;
        leaderBoardSampleInstance = LeaderBoardSample.Instance;
        animationControlerInstance = AnimationControler.Instance;

        if (PlayerUpgradesUI.Exists)
            playerUpgradesUIInstance = PlayerUpgradesUI.Instance;
    }

    public void UpdatePrestige()
    {
        // Below level 300 nothing changes: only the negative UI sound plays and the counter stays
        // put.
        if (upgradesInstance.playerRealLevel < 300)
        {
            soundManagerInstance.uiNegativeapSound.Play();
            Debug.Log("Need level 300 to Prestige. Current level " + upgradesInstance.playerRealLevel);
            return;
        }
        prestige++;

        StartCoroutine(Prestige());

        // The panel may not have existed when Start ran, so its instance is fetched late here.
        if (PlayerUpgradesUI.Exists)
        {
            if (playerUpgradesUIInstance == null)
            {
                playerUpgradesUIInstance = PlayerUpgradesUI.Instance;
            }
            playerUpgradesUIInstance.prestigeLevelTxt.text = prestige.ToString();
        }
        Debug.Log("Prestige " + prestige);
    }

    IEnumerator Prestige()
    {
        moneyInstance.TurnOffUI();
        moneyInstance.OpenSideMenu();

        enemyInstance.UpdateTitleCenterText("Prestige");
#region  // Reseteo
        fighterManagerInstance.ResetHeroesOnPrestige();

        // Everything saved is wiped, then the lines below re-save the values kept across a
        // prestige. Relics are saved later by UpdateRelics, which must run after this wipe or the
        // new total would be lost.
        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetInt("gems", moneyInstance.gems);
        PlayerPrefs.SetString("playerName", leaderBoardSampleInstance.playerName);
        PlayerPrefs.SetInt("prestige", prestige);
        PlayerPrefs.SetFloat("allExtraDamage", customatizationManagerInstance.allExtraDamage);
        PlayerPrefs.SetFloat("criticalDamageOrc", customatizationManagerInstance.criticalDamageOrc);
        PlayerPrefs.SetInt("extraCoinsHat", customatizationManagerInstance.extraCoinsHat);
        PlayerPrefs.SetFloat("extraChestCoinsTouchClick", customatizationManagerInstance.extraChestCoinsTouchClick);
        PlayerPrefs.SetFloat("tunderStrikeOutfit", customatizationManagerInstance.tunderStrikeOutfit);
        PlayerPrefs.SetFloat("tapDamageAura", customatizationManagerInstance.tapDamageAura);
        PlayerPrefs.SetInt("isFirstTime", 1);

        // Each loop walks the item array but reads the matching counter array, so every counter
        // array must be at least as long as its item array.
        for (int i = 0; i < customatizationManagerInstance.weapons.Length; i++)
        {
            PlayerPrefs.SetInt("weaponCounterBuy" + i, customatizationManagerInstance.weaponCounterBuy[i]);
        }
        for (int i = 0; i < customatizationManagerInstance.orbs.Length; i++)
        {
            PlayerPrefs.SetInt("orbCounterBuy" + i, customatizationManagerInstance.orbCounterBuy[i]);
        }
        for (int i = 0; i < customatizationManagerInstance.hats.Length; i++)
        {
            PlayerPrefs.SetInt("hatCounterBuy" + i, customatizationManagerInstance.hatCounterBuy[i]);
        }
        for (int i = 0; i < customatizationManagerInstance.clickTouchColor.Length; i++)
        {
            PlayerPrefs.SetInt("clickTouchCounterBuy" + i, customatizationManagerInstance.clickTouchCounterBuy[i]);
        }
        for (int i = 0; i < customatizationManagerInstance.outfits.Length; i++)
        {
            PlayerPrefs.SetInt("outfitCounterBuy" + i, customatizationManagerInstance.outfitCounterBuy[i]);
        }
        for (int i = 0; i < customatizationManagerInstance.aurasTextures.Length; i++)
        {
            PlayerPrefs.SetInt("auraCounterBuy" + i, customatizationManagerInstance.auraCounterBuy[i]);
        }
#endregion

        animationControlerInstance.TriggerWin();
        camComponent.height = 30;
        camComponent.heightDamping=0.5f;


        // Relics grow with the square of the levels past 50, in steps of 15: at enemy level 95,
        // (95-50)/15 = 3, so (3*3+3)/2 = 6 relics. Below 50, tempRelics keeps its current value, 0
        // on first use, giving (0+3)/2 = 1.5, truncated to 1.
        if (enemyInstance.enemyLevel >= 50)
        {
            tempRelics = (enemyInstance.enemyLevel - 50) / 15;
        }

        int relicsEarned = (int)((tempRelics*tempRelics + 3) / 2);
        
        UpdateRelics(relicsEarned);
        // The two-second wait lets the win animation and the camera move show before the scene
        // reloads from the trimmed save.
        yield return new WaitForSeconds(2);
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Adds to the relic total and saves it at once; a negative x lowers it.
    /// </summary>
    public void UpdateRelics(int x)
    {
        relics += x;
        PlayerPrefs.SetInt("relics", relics);
    }
}
