/*
 * Runs the tornado skill: a single tornado object is spawned and, every quarter second, the
 * current enemy takes the player's tap damage, a damage number appears and TapDamage's tornado
 * flag is raised. The ad version loops while isVideoSkillRunning holds and shows a countdown. The
 * regular version restarts UpdateTime, loops while durationTime is positive and not at its start
 * value, then lifts the tornado away. Both versions clear the flag and destroy the tornado.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using IB.FlowSceneManager;
using System.Collections;
using PRINOFEN;

public class AutoTapDamage : PlayerSkills
{
    public GameObject tornadoObj;
    private GameObject tornadoTempObj;
    /// <summary>
    /// Target the tornado drifts toward at the end of TakeAShotIE; only its y decides when that
    /// drift stops.
    /// </summary>
    private Vector3 tempPos = new Vector3(0f,15f,0f);

    public override void UpgradeLevel()
    {
        base.UpgradeLevel();
		if(PlayerUpgradesUI.Exists)
		{
			if(skillLevel >=1)
				PlayerUpgradesUI.Instance.TornadoImg.color = GameManager.Instance.canBuyColor;
		}
    }
    
	public override void PrintInfo()
	{
		if (!PlayerUpgradesUI.Exists)
			return;
		
		PlayerUpgradesUI.Instance.Tornado_LevelTxt.text = skillRealLevel.ToString ();
		PlayerUpgradesUI.Instance.Tornado_DPSTxt.text = 
			"Damage " + skillDamage.ToString ();
		PlayerUpgradesUI.Instance.Tornado_NextDamageTxt.text = "+ " + skillNextDamage + " Damage";
		PlayerUpgradesUI.Instance.Tornado_PriceTxt.text = skillUpgradePrice.ToString ();
		// Bar width is barValue times 0.01, so a barValue of 50 gives half scale on x, while y and
		// z keep their current scale.
		PlayerUpgradesUI.Instance.TornadoProgressbarObj.transform.localScale = new Vector3 (barValue*0.01f, PlayerUpgradesUI.Instance.TornadoProgressbarObj.transform.localScale.y, PlayerUpgradesUI.Instance.TornadoProgressbarObj.transform.localScale.z);
	}

    public override IEnumerator TakeAShotVidoAdSkillRunningIE()
    {
		SoundManager.Instance.playerScream04.Play();
	    var counterVideoSkill =
            animParameterSetterCom.GetComponentInChildren<UnityEngine.UI.Text>();
        var tempTimeCounter = this.durationTime;

        while (isVideoSkillRunning)
        {   
            // The counter drops 0.25 per tick and the cast truncates, so a duration of 10 shows
            // "10 Sec" and then "9 Sec" from 9.75 on.
            counterVideoSkill.text =  ((int)tempTimeCounter).ToString() + " Sec";
            // Reusing the stored instance keeps one tornado however many times the loop passes.
            if (tornadoTempObj == null)
            {
                tornadoTempObj = Instantiate(tornadoObj, Vector3.zero, Quaternion.identity);
            }

            if (Enemy.Exists)
			{
				Enemy.Instance.TakeDamage(Upgrades.Instance.playerDamage);
				TapDamage.Instance.InstantiateNumberFunc(Upgrades.Instance.playerDamage); 
				if (!TapDamage.Instance.isTornado)
				{
					TapDamage.Instance.isTornado = true;
				}
			}

            yield return new WaitForSeconds(0.25f);
            tempTimeCounter -= 0.25f;
		}
        TapDamage.Instance.isTornado = false;

        if (tornadoTempObj != null)
        {
            Destroy(tornadoTempObj.gameObject);
        }
    }

    public override IEnumerator TakeAShotIE()
    {
		SoundManager.Instance.playerScream04.Play();
        // Stopping by name first keeps a single UpdateTime coroutine running when the skill is
        // triggered again.
        StopCoroutine("UpdateTime");
        StartCoroutine("UpdateTime");
        if (durationTime == durationTimeStart)
        {
            SoundManager.Instance.playerScream04.Play();
        }

        while (this.durationTime > 0 && this.durationTime != durationTimeStart)
        {
            if (tornadoTempObj == null)
            {
                tornadoTempObj = Instantiate(tornadoObj, Vector3.zero, Quaternion.identity);
            }

			if (Enemy.Exists)
			{
				Enemy.Instance.TakeDamage(Upgrades.Instance.playerDamage);
				TapDamage.Instance.InstantiateNumberFunc(Upgrades.Instance.playerDamage); 
				if (!TapDamage.Instance.isTornado)
				{
					TapDamage.Instance.isTornado = true;
				}
			}

            yield return new WaitForSeconds(0.25f);

		}
        TapDamage.Instance.isTornado = false;

        // Lerp covers only part of the remaining gap each frame, so the tornado nears y 15 without
        // reaching it; stopping at 14 lets the loop end.
        while (tornadoTempObj != null && tornadoTempObj.transform.position.y <14f)
        {
            tornadoTempObj.transform.position = Vector3.Lerp(tornadoTempObj.transform.position, tempPos, Time.deltaTime * 2);
            yield return null;
        }

        if (tornadoTempObj != null)
        {
            Destroy(tornadoTempObj.gameObject);
        }   
    }
}
