/*
 * A player skill that, while running, sets TapDamage.ExtraHammerTapDamage from the skill's damage
 * and the player's damage upgrade, and shows its stats on PlayerUpgradesUI. The video-ad path
 * applies a first value and hands over to TakeAShotIE after 2.5 seconds. TakeAShotIE restarts the
 * base UpdateTime countdown and reapplies the damage every 2.5 seconds while that countdown is in
 * progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using PRINOFEN;

public class HammerStrike : PlayerSkills {   
    public Text extraDamageTxt;
    public Text hammerStrikeSkillLevelTxt;
    public Text totalExtraDamageTxt;

    private int totalDamage;
    private TapDamage tapDamageInstance;

    private PlayerUpgradesUI playerUpgradesUIInstance;
    private GameManager gameManagerInstance;
    private Upgrades upgradesInstance;
    private CustomatizationManager customatizationManagerInstance;


    public override void Start()
    {
        upgradesInstance = Upgrades.Instance;
        tapDamageInstance = TapDamage.Instance;
        gameManagerInstance = GameManager.Instance;
        customatizationManagerInstance = CustomatizationManager.Instance;
        if (PlayerUpgradesUI.Exists)
        {
            playerUpgradesUIInstance = PlayerUpgradesUI.Instance;
        }       

        base.Start();
        PrintInfo();
        if (skillLevel >= 1 && PlayerUpgradesUI.Exists)
        {
            // The skill image switches to the buy color once level 1 is reached, both at start and
            // after an upgrade.
            playerUpgradesUIInstance.TunderStrikeImg.color = gameManagerInstance.canBuyColor;
        }
    }

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
        if (skillLevel >= 1 && PlayerUpgradesUI.Exists)
        {
            playerUpgradesUIInstance.TunderStrikeImg.color = gameManagerInstance.canBuyColor;
        }
    }

    public override void PrintInfo()
    {
        if (!PlayerUpgradesUI.Exists)
        {
            return;
        }

        if (playerUpgradesUIInstance == null)
        {
            playerUpgradesUIInstance = PlayerUpgradesUI.Instance;
        }
        playerUpgradesUIInstance.TunderStrike_LevelTxt.text = skillRealLevel.ToString();
        playerUpgradesUIInstance.TunderStrike_DPSTxt.text = "Damage " + (skillDamage * upgradesInstance.playerDamage).ToString();
        playerUpgradesUIInstance.TunderStrike_NextDamageTxt.text = "+ " + skillNextDamage.ToString() + " Damage";
        playerUpgradesUIInstance.TunderStrike_PriceTxt.text = skillUpgradePrice.ToString();
        playerUpgradesUIInstance.TunderStrikeProgressbarObj.transform.localScale = new Vector3(barValue * 0.0175f, playerUpgradesUIInstance.TunderStrikeProgressbarObj.transform.localScale.y, playerUpgradesUIInstance.TunderStrikeProgressbarObj.transform.localScale.z);
    }

    /// <summary>
    /// The increment is ((L+1)² + skillDamageStart + 100 × skillPrestige) × playerDamage, because
    /// skillDamage cancels out. Example: L 2, start 5, prestige 0 and playerDamage 3 give 14 × 3 =
    /// 42. The result is never below 1.
    /// </summary>
    public override void Nextdamage()
    {
        int calcNextDamage = 1 * (skillLevel + 1) * (skillLevel + 1) + skillDamageStart + 100 * skillPrestige + skillDamage;
        skillNextDamage = (calcNextDamage - skillDamage) * upgradesInstance.playerDamage;
        if (skillNextDamage <= 0)
        {
            skillNextDamage = 1;
        }
    }

    public override IEnumerator TakeAShotVidoAdSkillRunningIE()
    {
        // At skill level 0 or 1 the bonus is a fixed 2 × playerDamage instead of one based on
        // skillDamage.
        if (skillLevel <= 1)
        {
            tapDamageInstance.ExtraHammerTapDamage = 2 * upgradesInstance.playerDamage;
        }
        else
        {
            tapDamageInstance.ExtraHammerTapDamage = skillDamage * upgradesInstance.playerDamage;
        }

        Text counterVideoSkill = animParameterSetterCom.GetComponentInChildren<Text>();

        float tempTimeCounter = durationTime;
        counterVideoSkill.text = ((int)tempTimeCounter).ToString() + " Sec";
        yield return new WaitForSeconds(2.5f);

        tempTimeCounter -= 2.5f;

        if (isVideoSkillRunning)
        {
            StopCoroutine("TakeAShotIE");
            StartCoroutine("TakeAShotIE");
        }
    }

    public override IEnumerator TakeAShotIE()
    {
        StopCoroutine("UpdateTime");
        StartCoroutine("UpdateTime");

        // Adds the outfit bonus, truncated. Example: skillDamage 10, playerDamage 2 and
        // tunderStrikeOutfit 0.5 give 20 + 5 = 25.
        tapDamageInstance.ExtraHammerTapDamage = skillDamage * upgradesInstance.playerDamage + (int)(skillDamage * customatizationManagerInstance.tunderStrikeOutfit);

        yield return new WaitForSeconds(2.5f);

        // A durationTime equal to durationTimeStart means the countdown is not running, so the
        // loop stops then or when the countdown reaches 0.
        if (durationTime > 0 && durationTime != durationTimeStart)
        {
            StopCoroutine("TakeAShotIE");
            StartCoroutine("TakeAShotIE");
        }
    }

}
