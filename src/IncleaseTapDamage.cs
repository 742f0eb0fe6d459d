/*
 * A player skill that multiplies tap damage by setting TapDamage.ExtraPlayerTapDamage to
 * skillLevel + 1 while it runs and back to 1 when it ends.
 */
using System.Collections;
using UnityEngine;
using PRINOFEN;

public class IncleaseTapDamage : PlayerSkills
{
    private int totalDamage;

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
        if (skillLevel >= 1 && PlayerUpgradesUI.Exists)
        {
            PlayerUpgradesUI.Instance.IncreaseTapImg.color = GameManager.Instance.canBuyColor;
        }
    }

    public override void PrintInfo()
    {
        if (!PlayerUpgradesUI.Exists)
        {
            return;
        }
        PlayerUpgradesUI.Instance.IncreaseTap_LevelTxt.text = skillRealLevel.ToString();
        PlayerUpgradesUI.Instance.IncreaseTap_DPSTxt.text = "TAP DAMAGE x" + (1 + skillDamage).ToString();
        PlayerUpgradesUI.Instance.IncreaseTap_NextDamageTxt.text = "+ " + skillNextDamage.ToString() + " Tap Damage";
        PlayerUpgradesUI.Instance.IncreaseTap_PriceTxt.text = skillUpgradePrice.ToString();
        PlayerUpgradesUI.Instance.IncreaseTapProgressbarObj.transform.localScale = new Vector3(barValue * 0.01f, PlayerUpgradesUI.Instance.IncreaseTapProgressbarObj.transform.localScale.y, PlayerUpgradesUI.Instance.IncreaseTapProgressbarObj.transform.localScale.z);
    }

    public override IEnumerator TakeAShotVidoAdSkillRunningIE()
    {
        // The ad version gives at least ×2, so level 0 or 1 still doubles taps, and level 3 gives
        // ×4.
        totalDamage = skillLevel + 1;
        if (totalDamage <= 1)
        {
            totalDamage = 2;
        }
        TapDamage.Instance.ExtraPlayerTapDamage = totalDamage;
        var counterVideoSkill = animParameterSetterCom.GetComponentInChildren<UnityEngine.UI.Text>();
        float tempTimeCounter = durationTime;
        // Counts the label down each frame for as long as the flag holds. The multiplier returns
        // to 1 when the flag clears.
        while (isVideoSkillRunning)
        {
            tempTimeCounter -= Time.deltaTime;
            counterVideoSkill.text = ((int)tempTimeCounter).ToString() + " Sec";
            yield return null;
        }
        TapDamage.Instance.ExtraPlayerTapDamage = 1;
    }

    public override IEnumerator TakeAShotIE()
    {
        StopCoroutine("UpdateTime");
        StartCoroutine("UpdateTime");
        totalDamage = skillLevel + 1;

        TapDamage.Instance.ExtraPlayerTapDamage = totalDamage;
        // Holds the multiplier until the base countdown reaches 0 or returns to its start value.
        while (durationTime > 0 && durationTime != durationTimeStart)
        {
            yield return null;
        }
        TapDamage.Instance.ExtraPlayerTapDamage = 1;
    }
}
