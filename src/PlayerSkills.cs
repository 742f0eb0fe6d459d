/*
 * Runs a timed skill with a level, damage, upgrade price and cooldown, and stores its state in
 * PlayerPrefs under keys that begin with Skill_name. Start loads the saved values, computes the
 * next damage, refreshes the UI and starts UpdateTime. Each frame, UpdateTime counts down either
 * the active run (isInUse) or the cooldown (isRestarted false). TakeAShot starts a run when
 * duration remains, the skill has been bought and the cooldown is over. When the run's duration
 * ends the cooldown begins, and when the cooldown ends ResetImageFillAmount makes the skill ready
 * again. RichMobsTap turns a run into hero protection plus a spawned ice object and adds a second
 * of duration per upgrade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class PlayerSkills : MonoBehaviour
{

    public string Skill_name;

    /// <summary>
    /// Seconds of cooldown left; it counts down while isRestarted is false and goes back to
    /// coolDownTimeStart at zero.
    /// </summary>
    [HideInInspector] public float coolDownTime;
    /// <summary>
    /// Seconds left in the active run; TimeLeftFunc puts it back to durationTimeStart when the run
    /// ends.
    /// </summary>
    [HideInInspector] public float durationTime;
    [HideInInspector] public AnimParameterSetter animParameterSetterCom;

    public int coolDownTimeStart;
    public int durationTimeStart;

    public int skillDamage;
    public int skillNextDamage;
    public int skillDamageStart;

    public int skillUpgradePrice;
    public int skillUpgradePriceStart;

    public int skillLevel;
    public int skillPrestige;
    /// <summary>
    /// Each time skillLevel reaches a multiple of this value, skillPrestige rises by one.
    /// </summary>
    public int levelTarget = 100;

    public bool isInUse;
    /// <summary>
    /// True while the skill is ready to fire, false during the cooldown.
    /// </summary>
    public bool isRestarted = true;
    public bool isVideoSkillRunning;

    public int skillRealLevel = 1;



    public Text coolDownTimeTxt;
    public Text durationTimeTxt;
    public Text resetTimeOnIconExt;
    public Text Skill_nameText;
    public Text skillUpgradesPriceTxt;
    public Text skillLevelText;
    public Text skillDamageText;
    public Text skillNextDamageText;
    public Text skillPrestigeText;


    public GameObject skillLevelProgressBarObj;
    public Image maskRotate;
    public Image maskIcon;
    public Image maskIconVideoAdRunning;

    /// <summary>
    /// Progress toward the next skillRealLevel in steps of 10; it wraps to 0 on reaching 90, so
    /// nine upgrades from 0 make one real level.
    /// </summary>
    public int barValue;


    private float tempTime = 1;
    private float tempTimeMask = 1f;

    /// <summary>
    /// Transparent (zero alpha); this hides the rotating mask once the cooldown is over.
    /// </summary>
    private Color resetMaskColor = Vector4.zero;
    /// <summary>
    /// Half-transparent white, used for the icon while the skill is not firing.
    /// </summary>
    private Color resetColor = new Vector4(1, 1, 1, 0.5f);
    private Color inUseColor = Vector4.one;

    private Button _button;

    /// <summary>
    /// The save and load events reach only enabled skills, because OnDisable removes the same
    /// handlers.
    /// </summary>
    protected virtual void OnEnable()
    {
        GlobalVars.OnSaveSkillTimesAction += SaveFunc;
        GlobalVars.OnLoadSkillTimeAction += LoadFunc;
    }
    protected virtual void OnDisable()
    {
        GlobalVars.OnSaveSkillTimesAction -= SaveFunc;
        GlobalVars.OnLoadSkillTimeAction -= LoadFunc;
    }

    private void LoadFunc()
    {
        LoadFuncSkillTime();
    }

    /// <summary>
    /// Writes only the timers and the bar; level, damage, price and prestige are written at the
    /// moment UpgradeLevel changes them.
    /// </summary>
    private void SaveFunc()
    {
        PlayerPrefs.SetInt(Skill_name + "barValue", barValue);
        PlayerPrefs.SetFloat(Skill_name + "coolDownTime", coolDownTime);
        PlayerPrefs.SetFloat(Skill_name + "durationTime", durationTime);
    }

    /// <summary>
    /// Each read falls back to a start value or to the field's current value when no key exists,
    /// then decides whether a saved cooldown is still running.
    /// </summary>
    private void LoadFuncSkillTime()
    {
        skillRealLevel = PlayerPrefs.GetInt(Skill_name + "skillRealLevel", skillRealLevel);
        coolDownTime = PlayerPrefs.GetFloat(Skill_name + "coolDownTime", coolDownTimeStart);
        skillDamage = PlayerPrefs.GetInt(Skill_name + "skillDamage", 0);
        skillDamageStart = PlayerPrefs.GetInt(Skill_name + "skillDamageStart", skillDamageStart);
        skillUpgradePrice = PlayerPrefs.GetInt(Skill_name + "skillUpgradePrice", skillUpgradePriceStart);
        skillLevel = PlayerPrefs.GetInt(Skill_name + "skillLevel", 0);
        skillPrestige = PlayerPrefs.GetInt(Skill_name + "skillPrestige", 0);
        durationTime = PlayerPrefs.GetFloat(Skill_name + "durationTime", durationTimeStart);
        float savedCoolDownTime = PlayerPrefs.GetFloat(Skill_name + "coolDownTime", coolDownTimeStart);
        barValue = PlayerPrefs.GetInt(Skill_name + "barValue", barValue);

        // If GlobalVars.Instance.totalSeconds is larger than the saved cooldown, that cooldown
        // counts as finished.
        if (GlobalVars.Instance.totalSeconds > savedCoolDownTime)
        {
            ResetImageFillAmount();
            return;
        }

        // A saved value equal to the start value is what ResetImageFillAmount stores once a
        // cooldown ends, so the skill is ready.
        if (savedCoolDownTime == coolDownTimeStart)
        {
            ResetImageFillAmount();
            return;
        }
        // Resumes the remaining cooldown; for example, saved 40 with totalSeconds 15 leaves 25,
        // and isRestarted goes false so UpdateTime counts it down.
        coolDownTime = savedCoolDownTime;
        coolDownTime -= GlobalVars.Instance.totalSeconds;
        isRestarted = false;
    }
    public virtual void Start()
    {
        _button = GetComponent<Button>();
        animParameterSetterCom = maskIconVideoAdRunning.transform.parent.parent.parent.GetComponent<AnimParameterSetter>();

        // Stopping by name first keeps a single UpdateTime loop running on this component.
        StopCoroutine("UpdateTime");
        StartCoroutine("UpdateTime");

        // Loading comes before Nextdamage and PrintInfo, which both read the loaded values.
        LoadFunc();
        Nextdamage();
        PrintInfo();
    }

    /// <summary>
    /// The run takes precedence over the cooldown: TimeLeftFunc runs while isInUse, and the
    /// cooldown is counted only otherwise.
    /// </summary>
    IEnumerator UpdateTime()
    {
        while (true)
        {
            if (isInUse)
            {
                TimeLeftFunc();
            }
            else if (isRestarted == false)
            {
                TimeLeftToResetFunc();
            }
            yield return null;
        }
    }


    public virtual void UpgradeLevel()
    {
        if (Money.Instance.coins < skillUpgradePrice)
            return;
        maskIcon.color = resetColor;
        SoundManager.Instance.uiBuyTapSound.Play();
        Money.Instance.UpdateCoins(-skillUpgradePrice);
        skillLevel += 1;
        barValue += 10;
        // Checked after adding 10, so the wrap happens at exactly 90.
        if (barValue % 90 == 0)
        {
            barValue = 0;
            skillRealLevel++;
            PlayerPrefs.SetInt(Skill_name + "skillRealLevel", skillRealLevel);
            Money.Instance.GemAnimationOnLevelUp();

        }
        PlayerPrefs.SetInt(Skill_name + "barValue", barValue);
        PlayerPrefs.SetInt(Skill_name + "skillLevel", skillLevel);
        // Uses skillDamage before UpgradeDamage raises it; for example, level 3, start price 50,
        // damage 20 and prestige 0 give 45 + 50 + 100 = 195.
        skillUpgradePrice = 5 * skillLevel * skillLevel + skillUpgradePriceStart + 5 * skillDamage - 100 * skillPrestige;
        PlayerPrefs.SetInt(Skill_name + "skillUpgradePrice", skillUpgradePrice);

        UpgradeDamage();
        // Prestige rises after the damage gain, so the new prestige counts from the next upgrade
        // and in the Nextdamage preview below.
        if (skillLevel % levelTarget == 0)
        {
            skillPrestige++;
            PlayerPrefs.SetInt(Skill_name + "skillPrestige", skillPrestige);
        }

        Nextdamage();
        PrintInfo();
    }

    /// <summary>
    /// Subtracting skillDamage leaves (level+1)² + skillDamageStart + 100·prestige, which is
    /// exactly what the next UpgradeDamage will add; for example, level 2, start 5, prestige 0
    /// gives 14. The result is kept at no less than 1.
    /// </summary>
    public virtual void Nextdamage()
    {
        int calcNextDamage = 1 * (skillLevel + 1) * (skillLevel + 1) + skillDamageStart + 100 * skillPrestige + skillDamage;
        skillNextDamage = calcNextDamage - skillDamage;
        if (skillNextDamage <= 0)
            skillNextDamage = 1;
    }

    private void UpgradeDamage()
    {
        // Called after skillLevel was raised, so it squares the new level; a total of zero or less
        // becomes 1.
        skillDamage += 1 * skillLevel * skillLevel + skillDamageStart + 100 * skillPrestige;
        if (skillDamage <= 0)
            skillDamage = 1;


        PlayerPrefs.SetInt(Skill_name + "skillDamage", skillDamage);
    }

    public virtual void TakeAShot()
    {
        // skillLevel above 0 means the skill has been bought, and isRestarted means the cooldown
        // is over.
        if (durationTime > 0 && skillLevel > 0 && isRestarted)
        {
            isInUse = true;
            maskIcon.color = resetColor;
            maskRotate.color = inUseColor;
            StopCoroutine("TakeAShotIE");
            // Started by name, so a subclass override of TakeAShotIE is what runs; setting isInUse
            // has already made UpdateTime run TimeLeftFunc.
            StartCoroutine("TakeAShotIE");

        }
    }

    /// <summary>
    /// A run that ignores isInUse and isRestarted and lasts durationTimeStart seconds;
    /// animParameterSetterCom.Value stays true for that time.
    /// </summary>
    public virtual IEnumerator TakeAShotVidoAdIE()
    {
        maskIconVideoAdRunning.sprite = maskIcon.sprite;
        animParameterSetterCom.Value = true;
        isVideoSkillRunning = true;
        StopCoroutine("TakeAShotVidoAdSkillRunningIE");
        StartCoroutine("TakeAShotVidoAdSkillRunningIE");

        yield return new WaitForSeconds(durationTimeStart);
        animParameterSetterCom.Value = false;
        isVideoSkillRunning = false;
    }

    public virtual IEnumerator TakeAShotVidoAdSkillRunningIE()
    {
        yield return null;
    }
    public virtual IEnumerator TakeAShotIE()
    {
        yield return null;
    }

    public virtual void PrintInfo()
    {
        // The text fields are touched only while PlayerUpgradesUI exists.
        if (!PlayerUpgradesUI.Exists)
            return;

        coolDownTimeTxt.text = coolDownTime.ToString() + " sec";
        durationTimeTxt.text = durationTime.ToString() + " sec";

        skillLevelText.text = skillRealLevel.ToString();
        skillDamageText.text = skillDamage.ToString() + " DPS";
        skillNextDamageText.text = "+ " + skillNextDamage.ToString() + " DPS";
        skillUpgradesPriceTxt.text = skillUpgradePrice.ToString();

        // The bar's x scale is barValue / 100; for example, 50 draws at half width.
        skillLevelProgressBarObj.transform.localScale = new Vector3(barValue * 0.01f, skillLevelProgressBarObj.transform.localScale.y, skillLevelProgressBarObj.transform.localScale.z);
    }

    private void TimeLeftToResetFunc()
    {
        if (isRestarted)
            return;

        if (!resetTimeOnIconExt.gameObject.activeSelf)
        {
            resetTimeOnIconExt.gameObject.SetActive(true);
        }


        if (coolDownTime <= 0)
        {
            ResetImageFillAmount();
            return;
        }

        coolDownTime -= Time.deltaTime;

        // tempTimeMask * 0.01 gives back coolDownTime, so the fill is 1 − left/start; for example,
        // 15 left of 60 gives 0.75.
        tempTimeMask = 100f * coolDownTime;
        if (maskRotate)
        {
            maskRotate.fillAmount = 1f - ((tempTimeMask * 0.01f) / coolDownTimeStart);
            maskRotate.color = inUseColor;
            maskIcon.color = resetColor;
        }
        // Formatted as mm:ss; for example, 75.4 seconds shows 01:15.
        int minutes = Mathf.FloorToInt(coolDownTime / 60F);
        int seconds = Mathf.FloorToInt(coolDownTime - minutes * 60);
        string resetTimeLeft = string.Format("{0:00}:{1:00}", minutes, seconds);
        resetTimeOnIconExt.text = resetTimeLeft;
    }
    private void ResetImageFillAmount()
    {
        if (resetTimeOnIconExt.gameObject.activeSelf)
        {
            resetTimeOnIconExt.gameObject.SetActive(false);
        }

        // An unbought skill only has its label hidden, and its cooldown state is left unchanged.
        if (skillLevel == 0)
        {
            return;
        }

        maskRotate.color = resetMaskColor;
        maskIcon.color = resetColor;
        coolDownTime = coolDownTimeStart;
        // Storing the start value marks "no cooldown running" for the equality check in
        // LoadFuncSkillTime.
        PlayerPrefs.SetFloat(Skill_name + "coolDownTime", coolDownTimeStart);
        isRestarted = true;
    }

    public virtual void TimeLeftFunc()
    {
        durationTime -= Time.deltaTime;
        tempTime = 100f * durationTime;
        if (maskRotate)
        {
            // The fill shrinks in proportion to durationTime over durationTimeStart.
            maskRotate.fillAmount = (tempTime * 0.01f) / durationTimeStart;
        }
        if (durationTime <= 0)
        {
            isInUse = false;
            // Clearing both flags hands control to the cooldown branch of UpdateTime on the next
            // frame.
            isRestarted = false;
            durationTime = durationTimeStart;
            maskRotate.fillAmount = 1f;
        }
    }
}




public class RichMobsTap : PlayerSkills
{
    public GameObject iceObj;
    private GameObject iceTempObj;

    public override void UpgradeLevel()
    {
        // Too few coins buy nothing, not even the extra second.
        if (Money.Instance.coins < skillUpgradePrice)
            return;
        // The base method repeats the coin check and performs the purchase, the level and damage
        // changes, and the saves.
        base.UpgradeLevel();

        if (skillLevel >= 1 && PlayerUpgradesUI.Exists)
             PlayerUpgradesUI.Instance.RichMobsImg.color = GameManager.Instance.canBuyColor;

        // Each upgrade adds one second; for example, a 10-second start after 3 upgrades gives 13.
        durationTime += 1;
        PlayerPrefs.SetFloat(Skill_name + "durationTime", durationTime);
    }

    public override void PrintInfo()
    {
        if (!PlayerUpgradesUI.Exists)
            return;

        PlayerUpgradesUI.Instance.RichMobs_LevelTxt.text = skillRealLevel.ToString();
        // Shows the run length instead of damage, since each upgrade for this skill adds time.
        PlayerUpgradesUI.Instance.RichMobs_DPSTxt.text = "Time " + durationTime.ToString();
        PlayerUpgradesUI.Instance.RichMobs_NextDamageTxt.text = "+ 1 Sec";
        PlayerUpgradesUI.Instance.RichMobs_PriceTxt.text = skillUpgradePrice.ToString();
        PlayerUpgradesUI.Instance.RichMobsProgressbarObj.transform.localScale = new Vector3(barValue * 0.01f, PlayerUpgradesUI.Instance.RichMobsProgressbarObj.transform.localScale.y, PlayerUpgradesUI.Instance.RichMobsProgressbarObj.transform.localScale.z);
    }

    public override IEnumerator TakeAShotVidoAdSkillRunningIE()
    {
        // Same protection setup as TakeAShotIE; the ice object is created only if none exists yet,
        // so the two runs share one.
        TapDamage.Instance.isProtectHeroes = true;
        TapDamage.Instance.richBobsLevel = skillLevel;
        
        Text counterVideoSkill = animParameterSetterCom.GetComponentInChildren<Text>();
        // Counts down from durationTimeStart, the video run's length, for the label, while the run
        // itself ends with isVideoSkillRunning.
        float tempTimeCounter = durationTimeStart;
        if (iceTempObj == null)
        {
            iceTempObj = Instantiate(iceObj, Vector3.zero, Quaternion.identity);
            iceTempObj.transform.Rotate(Vector3.up * Random.Range(0, 360));
        }

        while (isVideoSkillRunning)
        {
            tempTimeCounter -= Time.deltaTime;
            counterVideoSkill.text = ((int)tempTimeCounter).ToString() + " Sec";
            yield return null;
        }

        // A normal run still going keeps the protection and the ice, and clears them at its end.
        if (isInUse)
            yield break;
        TapDamage.Instance.isProtectHeroes = false;

        if (iceTempObj != null)
        {
            Destroy(iceTempObj.gameObject);
        }

    }

    /// <summary>
    /// Runs the same way whether it is started by TakeAShot or by another caller.
    /// </summary>
    public override IEnumerator TakeAShotIE()
    {
        StopCoroutine("UpdateTime");
        StartCoroutine("UpdateTime");

        TapDamage.Instance.isProtectHeroes = true;
        TapDamage.Instance.richBobsLevel = skillLevel;

        if (iceTempObj == null)
        {
            iceTempObj = Instantiate(iceObj, Vector3.zero, Quaternion.identity);
            iceTempObj.transform.Rotate(Vector3.up * Random.Range(0,360));
        }

        // Waits until TimeLeftFunc ends the run by setting durationTime back to durationTimeStart.
        while (durationTime > 0 && durationTime != durationTimeStart)
        {
            yield return null;
        }

        // Each upgrade bought a second on top of the start value that the run's end put back.
        durationTime = durationTimeStart + skillLevel;
        // A video run still going keeps the protection and the ice, and clears them at its end.
        if (isVideoSkillRunning)
            yield break;
        TapDamage.Instance.isProtectHeroes = false;

        if (iceTempObj != null)
        {
            Destroy(iceTempObj.gameObject);
        }
    }
}
