/*
 * Holds the player's tap-damage progression: each paid level-up raises playerLevel, advances a
 * progress bar in steps of 10, and recomputes damage and the next price, all saved to PlayerPrefs.
 * Every ninth purchase empties the bar and raises playerRealLevel, which sets the shown level,
 * triggers a gem animation and recolours the prestige button; each multiple of 100 also adds to
 * swordPrestige. Start restores the saved values and refreshes the panel through Nextdamage and
 * PrintInfo, and UpgradePlayerLevel repeats that refresh after every purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upgrades : PRINOFEN.Singleton<Upgrades> {

    /// <summary>
    /// Coins charged by the next UpgradePlayerLevel, capped at 2,000,000,000.
    /// </summary>
    public int levelUpPrice;

    /// <summary>
    /// Level shown to the player, rising once per nine purchases; playerLevel rises on every
    /// purchase and feeds the damage and price formulas.
    /// </summary>
    public int playerRealLevel = 1;
    public int playerLevel = 1;
    int swordPrestige;
    public int playerDamage = 1;
    int prevDamage;
    int nextDamage;

    /// <summary>
    /// Real levels per swordPrestige step; also divides the progress bar width in PrintInfo.
    /// </summary>
    int levelTarget = 100;
    /// <summary>
    /// Gains 10 per purchase and resets to 0 on reaching 90, so it holds 0 to 80 between purchases.
    /// </summary>
    int barValue;

    public HammerStrike hammerStrikeInstance;

    public CriticalChance criticalChanceInstance;

    public IncleaseTapDamage incleaseTapDamageInstance;

    public AutoTapDamage autoTapDamageTornadoInstance;

    public RichMobsTap richMobsTapInstance;

    public CointsCount_X_times cointsCount_X_timesInstance;

    IncreaseFromHeroSkills increaseFromHeroSkillsInstance;

    Money moneyInstance;

    SoundManager soundManagerInstance;

    GameManager gameManagerInstance;

    public void Start()
    {
        gameManagerInstance = GameManager.Instance;
        soundManagerInstance = SoundManager.Instance;
        moneyInstance = Money.Instance;
        increaseFromHeroSkillsInstance = IncreaseFromHeroSkills.Instance;

        hammerStrikeInstance.PrintInfo();
        criticalChanceInstance.PrintInfo();
        incleaseTapDamageInstance.PrintInfo();
        autoTapDamageTornadoInstance.PrintInfo();
        richMobsTapInstance.PrintInfo();
        cointsCount_X_timesInstance.PrintInfo();

        // Each saved value falls back to its current field value or 1. playerLevel and
        // playerDamage are read before levelUpPrice, whose default is computed from them.
        playerRealLevel = PlayerPrefs.GetInt("playerRealLevel", playerRealLevel);
        barValue = PlayerPrefs.GetInt("barValue", barValue);

        swordPrestige = PlayerPrefs.GetInt("swordPrestige", swordPrestige);
        playerLevel = PlayerPrefs.GetInt("playerLevel", 1);
        playerDamage = PlayerPrefs.GetInt("playerDamage", 1);
        // The damage before the item and hero bonuses; a save without it falls back to the damage.
        prevDamage = PlayerPrefs.GetInt("prevDamage", playerDamage);

        levelUpPrice = PlayerPrefs.GetInt("levelUpPrice", 2 * playerLevel * playerLevel + playerDamage * 5);

        Nextdamage();
        PrintInfo();

    }

    public void UpgradePlayerLevel()
    {
        // Nothing changes when coins fall short. The check and the later charge both use the price
        // computed before this purchase.
        if (moneyInstance.coins < levelUpPrice)
            return;

        soundManagerInstance.uiBuyTapSound.Play();
        playerLevel++;
        barValue += 10;

        if (barValue % 90 == 0) 
        {
            barValue = 0;
            playerRealLevel++;

            PlayerPrefs.SetInt("playerRealLevel", playerRealLevel);

            moneyInstance.GemAnimationOnLevelUp();

            // The prestige button takes the buy colour from real level 300 upward; the colour is
            // updated only when a real level is gained.
            if(playerRealLevel >= 300)
                PlayerUpgradesUI.Instance.prestigeButton.image.color = gameManagerInstance.canBuyColor;
            else
                PlayerUpgradesUI.Instance.prestigeButton.image.color = gameManagerInstance.canNotBuyColor;
        }
        PlayerPrefs.SetInt("barValue", barValue);
        PlayerPrefs.SetInt("playerLevel", playerLevel);

        // Base damage from the level with integer division: level 10 gives 100/45 = 2 plus 10/10 =
        // 1, so 3. Level 2 gives 0, and the check below lifts that to prevDamage + 1, so every
        // purchase adds at least one.
        playerDamage = (playerLevel * playerLevel / 45) + (playerLevel / 10);
        if (playerDamage <= prevDamage)
            playerDamage = prevDamage + 1;
        // The bump compares bases, so the bonuses below are added once and never compound.
        prevDamage = playerDamage;
        PlayerPrefs.SetInt("prevDamage", prevDamage);
        // Item and hero bonuses are added on top of the saved base, then the total is capped at
        // 2,000,000,000.
        playerDamage += (int)(playerDamage * PlayerItemUpgrades.Instance.extraAllDamage);
        playerDamage += increaseFromHeroSkillsInstance.IncreaseTapDamage;

        if(playerDamage >= 2000000000)
            playerDamage = 2000000000;

        PlayerPrefs.SetInt("playerDamage", playerDamage);

        // The charge uses the price from before this purchase; recalculating above this line would
        // bill the next level's price instead.
        moneyInstance.UpdateCoins(-levelUpPrice);
        // Price uses the new level and damage, matching the default used on load. Level 10 with
        // damage 3 gives 200 + 15 = 215. It is summed in long and kept within int before the cast, so
        // a large damage cannot wrap it negative; the cap below applies as before.
        levelUpPrice = (int)System.Math.Min((2L * playerLevel * playerLevel) + (playerDamage * 5L), int.MaxValue);

        if(levelUpPrice >= 2000000000)
            levelUpPrice = 2000000000;

        PlayerPrefs.SetInt("levelUpPrice", levelUpPrice);
        // Once per milestone: only on the buy that reached a multiple of levelTarget (barValue reset).
        if (barValue == 0 && playerRealLevel % levelTarget == 0)
        {
            swordPrestige++;
            PlayerPrefs.SetInt("swordPrestige", swordPrestige);
        }
        gameManagerInstance.PrintDPS();
        // Nextdamage must run before PrintInfo, which displays nextDamage.
        Nextdamage();
        PrintInfo();

        // Critical chance and hammer strike panels are redrawn once the new damage is saved.
        criticalChanceInstance.PrintInfo();
        hammerStrikeInstance.PrintInfo();
        hammerStrikeInstance.Nextdamage();
    }

    private void Nextdamage()
    {
        // The integer divisions run before the float conversion, so this is the next level's base
        // damage. Subtracting playerDamage, which includes bonuses, can give zero or less, and the
        // shown gain then becomes 1. At level 10 with damage 3: 121/45 = 2 plus 11/10 = 1 gives 3,
        // 3 − 3 = 0, shown as 1.
        float nextLevelDamage = (((playerLevel + 1) * (playerLevel + 1) / 45) + (playerLevel + 1) / 10);

        nextDamage = (int)nextLevelDamage - playerDamage;
        if (nextDamage <= 0)
        {
            nextDamage = 1;
        }
    }

    private void PrintInfo()
    {
        // Skipped when the UI singleton does not exist, so Start can run without the panel.
        if(PlayerUpgradesUI.Exists)
        {
            PlayerUpgradesUI.Instance.PlayerLevelTxt.text = playerRealLevel.ToString();
            // The bar's x scale works out to barValue × 1.75 / 100: 40 gives 0.7, and 80, the
            // highest value between purchases, gives 1.4.
            float scaledBar = 100 * barValue;
            PlayerUpgradesUI.Instance.PlayerDPTTxt.text = "Damage " + playerDamage.ToString();
            PlayerUpgradesUI.Instance.PlayerNextDamageTxt.text = "+ " + nextDamage.ToString() + " Damage";
            PlayerUpgradesUI.Instance.PlayerPriceTxt.text = (levelUpPrice).ToString();
            PlayerUpgradesUI.Instance.playerProgressbarObj.transform.localScale = new Vector3(scaledBar * 0.0175f / levelTarget, PlayerUpgradesUI.Instance.playerProgressbarObj.transform.localScale.y, PlayerUpgradesUI.Instance.playerProgressbarObj.transform.localScale.z);
        }
    }
}
