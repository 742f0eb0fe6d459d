/*
 * Switches the coin multiplier on and off through Money's coinsCountFor_X_Times_value, which is
 * raised while a skill run lasts and set back to 1 when it ends, while UpgradeLevel and PrintInfo
 * update the upgrades panel.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using IB.FlowSceneManager;
using System.Collections;
using PRINOFEN;

public class CointsCount_X_times : PlayerSkills
{
    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
		if(PlayerUpgradesUI.Exists)
		{
			if(skillLevel >=1)
				PlayerUpgradesUI.Instance.CoinMultiplierImg.color = GameManager.Instance.canBuyColor;
		}
	}

	public override void PrintInfo()
	{
		if (!PlayerUpgradesUI.Exists)
			return;
		
		PlayerUpgradesUI.Instance.CoinMultiplier_LevelTxt.text = skillRealLevel.ToString ();
		// The displayed multiplier is one above the level, so level 2 shows "Multiply x3", the
		// same value TakeAShotIE sets.
		PlayerUpgradesUI.Instance.CoinMultiplier_DPSTxt.text = "Multiply x" + (1+skillLevel).ToString ();
		PlayerUpgradesUI.Instance.CoinMultiplier_NextDamageTxt.text = "+ 1 Coin";
		PlayerUpgradesUI.Instance.CoinMultiplier_PriceTxt.text = skillUpgradePrice.ToString ();
		PlayerUpgradesUI.Instance.CoinMultiplierProgressbarObj.transform.localScale = new Vector3 (barValue*0.01f, PlayerUpgradesUI.Instance.CoinMultiplierProgressbarObj.transform.localScale.y, PlayerUpgradesUI.Instance.CoinMultiplierProgressbarObj.transform.localScale.z);
	}
    
	public override IEnumerator TakeAShotVidoAdSkillRunningIE()
    {
		// Level 0 would give only x1, so the ad version uses x2 there; level 3 gives x4.
		Money.Instance.coinsCountFor_X_Times_value = skillLevel == 0 ? 2 : skillLevel + 1;
       
        var counterVideoSkill =
                                    animParameterSetterCom.GetComponentInChildren<UnityEngine.UI.Text>();
        var tempTimeCounter = this.durationTime;

        while (isVideoSkillRunning)
        {
            // The counter falls by frame time each frame, so the text refreshes every frame rather
            // than in fixed steps.
            tempTimeCounter-=Time.deltaTime;
            counterVideoSkill.text = ((int)tempTimeCounter).ToString() + " Sec";
	       yield return null;
		}

		Money.Instance.coinsCountFor_X_Times_value = 1;
    }

	public override IEnumerator TakeAShotIE()
    {
        StopCoroutine("UpdateTime");
		StartCoroutine("UpdateTime");

		// At level 0 this writes 1, the same value that is restored at the end.
		Money.Instance.coinsCountFor_X_Times_value = skillLevel + 1;

		while (this.durationTime > 0 && this.durationTime != durationTimeStart)
		{
			yield return null;
		}
		
		Money.Instance.coinsCountFor_X_Times_value = 1;
    }
}
