/*
 * Gives taps a random critical bonus: every half second a coin flip writes either totalDamage or 0
 * into TapDamage's ExtraCriticalTapDamage, and the value is zeroed when the run ends. totalDamage
 * is playerDamage plus tempChance per level, with a criticalDamageOrc share of it added.
 * tempChance grows by 0.02 on each upgrade, and PrintInfo shows the resulting figures on the
 * upgrades panel.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes; 
using IB.FlowSceneManager;
using System.Collections;
using PRINOFEN;

public class CriticalChance : PlayerSkills
{
    public UnityEngine.UI.Text chanceTxt;
    public UnityEngine.UI.Text chanceStrikeSkillLevelTxt;
    
    private int totalDamage;
    public int criticalChanceLevel = 1; 
    private float criticalChance = 1;
    /// <summary>
    /// Per-level bonus that starts at 1.5 and reaches 1.56 after three upgrades.
    /// </summary>
    private float tempChance = 1.5f;

    public override void Start()
    {
        // Panel text is filled before the base start-up runs.
        PrintInfo();
        base.Start();
    }
    
    public override void UpgradeLevel()
    {
        // Too few coins buy nothing, not even the chance step.
        if (Money.Instance.coins < skillUpgradePrice)
            return;
        base.UpgradeLevel();
        tempChance += 0.02f;
		if(PlayerUpgradesUI.Exists)
		{
			if(skillLevel >=1)
				PlayerUpgradesUI.Instance.CriticalTapImg.color = GameManager.Instance.canBuyColor;
		}
    }

	public override void PrintInfo()
	{
		if (!PlayerUpgradesUI.Exists)
			return;
		PlayerUpgradesUI.Instance.CriticalTap_LevelTxt.text = skillRealLevel.ToString ();
		PlayerUpgradesUI.Instance.CriticalTap_DPSTxt.text = 
			"Damage " + (Upgrades.Instance.playerDamage+ tempChance*skillLevel).ToString ("F2");
		// The difference cancels down to tempChance, so with tempChance 1.52 this reads "+ 1.52
		// Damage".
		PlayerUpgradesUI.Instance.CriticalTap_NextDamageTxt.text = "+ "+(Upgrades.Instance.playerDamage + tempChance * (skillLevel + 1) -(Upgrades.Instance.playerDamage + tempChance * skillLevel)).ToString ("F2") + " Damage";
		PlayerUpgradesUI.Instance.CriticalTap_PriceTxt.text = skillUpgradePrice.ToString ();
		// This bar uses a factor of 0.0175 instead of 0.01, so barValue 40 gives 0.7 on x.
		PlayerUpgradesUI.Instance.CriticalTapProgressbarObj.transform.localScale = new Vector3 (barValue*0.0175f, PlayerUpgradesUI.Instance.CriticalTapProgressbarObj.transform.localScale.y, PlayerUpgradesUI.Instance.CriticalTapProgressbarObj.transform.localScale.z);
	}

    public override IEnumerator TakeAShotVidoAdSkillRunningIE()
    {
        // Levels 0 and 1 use the level-2 bonus and skip criticalDamageOrc, so playerDamage 10 with
        // tempChance 1.5 gives 13.
        if (skillLevel <=1){
            totalDamage = (int)(Upgrades.Instance.playerDamage + tempChance*2);
	    }
        else {
            totalDamage = (int)(Upgrades.Instance.playerDamage + tempChance*skillLevel);
            totalDamage += (int)(totalDamage * CustomatizationManager.Instance.criticalDamageOrc);
        }
			
		var counterVideoSkill =
            animParameterSetterCom.GetComponentInChildren<UnityEngine.UI.Text>();

        var tempTimeCounter = durationTime;

        while (isVideoSkillRunning)
        {
            counterVideoSkill.text = ((int)tempTimeCounter).ToString() + " Sec";

            // Range(0, 2) on ints returns 0 or 1, so each half-second tick has an even chance of
            // granting the bonus.
            switch (Random.Range(0, 2))
            {
                case 0:
                    TapDamage.Instance.ExtraCriticalTapDamage = totalDamage;
                    break;
                case 1:
		            TapDamage.Instance.ExtraCriticalTapDamage = 0;
                    break;
            }
            yield return new WaitForSeconds(0.5f);
            tempTimeCounter -= 0.5f;
	       
		}

		// Zeroing here keeps the bonus from outlasting the run when the last flip granted it.
		TapDamage.Instance.ExtraCriticalTapDamage = 0;
    }

	public override IEnumerator TakeAShotIE()
    {
        StopCoroutine("UpdateTime");
        StartCoroutine("UpdateTime");

        // With playerDamage 10, tempChance 1.5 and level 4 this gives 16; with criticalDamageOrc
        // 0.5 the truncated 8 is added, making 24.
        totalDamage = (int)(Upgrades.Instance.playerDamage + tempChance*skillLevel);
		totalDamage += (int)(totalDamage * CustomatizationManager.Instance.criticalDamageOrc);

		while (this.durationTime > 0 && this.durationTime != durationTimeStart)
		{
			switch (Random.Range(0, 2))
			{
				case 0:
					TapDamage.Instance.ExtraCriticalTapDamage = totalDamage;
					break;
				case 1:
					TapDamage.Instance.ExtraCriticalTapDamage = 0;
					break;
			}
	       yield return new WaitForSeconds(0.5f);
		}
		TapDamage.Instance.ExtraCriticalTapDamage = 0;
    }

}
