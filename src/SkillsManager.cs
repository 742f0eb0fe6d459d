/*
 * Lets the player pay 25 gems to halve one of six skill cooldowns, through a short-lived button
 * spawned next to the tapped skill. Each skill tap goes to BringDowngradeTimeMenuBtn, which fires
 * the skill, shows the button, or treats a repeat tap as a purchase that goes through
 * DowngradeTimeByFiftyPercent. The DestroyGemBtn coroutine closes and destroys the button and
 * clears shownSkill. It is restarted each time a button appears or a purchase succeeds. Skill
 * objects and the gem balance come from the Upgrades and Money singletons cached in Start.
 */
using UnityEngine;
using System.Collections;

public class SkillsManager : PRINOFEN.Singleton<SkillsManager> {

    /// <summary>
    /// Each value names the skill whose cooldown DowngradeTimeByFiftyPercent halves; tap numbers 1
    /// to 6 map to these in declaration order.
    /// </summary>
    public enum SkillType
    {
        TunderGems,
        CriticalGems,
        IncreaseTapGems,
        TornadoGems,
        SecureHeroesGems,
        CoinMultiplyGems
    };
    /// <summary>
    /// Set when a button is shown and read when it is bought, so a purchase targets the skill that
    /// the visible button was spawned for.
    /// </summary>
    public SkillType skillType;

    /// <summary>
    /// Prefab copied for each shown button; its RectTransform and AnimParameterSetter are fetched
    /// right after instantiation and used for layout and the purchase check.
    /// </summary>
    public GameObject downBy50Btn;

    Money moneyInstance;

    Upgrades upgradesInstance;

    /// <summary>
    /// Caches both singletons; BringDowngradeTimeMenuBtn dereferences them, so taps are expected
    /// only after Start has run.
    /// </summary>
    void Start()
    {
        moneyInstance = Money.Instance;
        upgradesInstance = Upgrades.Instance;
    }
    /// <summary>
    /// The button currently on screen, if any; replaced on each first tap and destroyed by
    /// DestroyGemBtn.
    /// </summary>
    GameObject _tempBtnObj;
    RectTransform _tempBtnObjRectComp;
	/// <summary>
	/// Set true when a tap on skill 1 passes its guard, and cleared when a repeat tap on any skill
	/// fails the gem or open-state check.
	/// </summary>
	public bool isTunderGems;
    /// <summary>
    /// Tap number (1 to 6) whose button is up, or 0 when none is; a tap equal to it counts as a
    /// purchase attempt.
    /// </summary>
    int shownSkill;
    /// <summary>
    /// Taken from the current button; purchases need its Value to be true, and DestroyGemBtn sets
    /// it false 2 s into the countdown.
    /// </summary>
    AnimParameterSetter _animParameterSetter;

    /// <summary>
    /// The first tap on a skill shows a temporary half-cooldown button beside it. A second tap on
    /// the same skill while that button is still up spends 25 gems. A skill at level 0 never gets
    /// the button. A restarted skill fires TakeAShot instead and returns.
    /// </summary>
    public void BringDowngradeTimeMenuBtn(int skill)
    {
        // Guard per skill: a locked skill returns silently and a restarted one fires at once, so
        // only skills past both checks reach the button logic below.
        switch (skill)
        {
            case 1:
                if (upgradesInstance.hammerStrikeInstance.skillLevel == 0 || upgradesInstance.hammerStrikeInstance.isRestarted)
                {
                    if (upgradesInstance.hammerStrikeInstance.isRestarted)
                        upgradesInstance.hammerStrikeInstance.TakeAShot();
                    return;
                }
				isTunderGems = true;
                break;

            case 2:
                if (upgradesInstance.criticalChanceInstance.skillLevel == 0 || upgradesInstance.criticalChanceInstance.isRestarted)
                {
                    if (upgradesInstance.criticalChanceInstance.isRestarted)
                        upgradesInstance.criticalChanceInstance.TakeAShot();
                    return;
                }
                break;

            case 3:
                if (upgradesInstance.incleaseTapDamageInstance.skillLevel == 0 || upgradesInstance.incleaseTapDamageInstance.isRestarted)
                {
                    if (upgradesInstance.incleaseTapDamageInstance.isRestarted)
                        upgradesInstance.incleaseTapDamageInstance.TakeAShot();
                    return;
                }
                break;

            case 4:
                if (upgradesInstance.autoTapDamageTornadoInstance.skillLevel == 0 || upgradesInstance.autoTapDamageTornadoInstance.isRestarted)
                {
                    if (upgradesInstance.autoTapDamageTornadoInstance.isRestarted)
                        upgradesInstance.autoTapDamageTornadoInstance.TakeAShot();
                    return;
                }
                break;

            case 5:
                if (upgradesInstance.richMobsTapInstance.skillLevel == 0 || upgradesInstance.richMobsTapInstance.isRestarted)
                {
                    if (upgradesInstance.richMobsTapInstance.isRestarted)
                        upgradesInstance.richMobsTapInstance.TakeAShot();
                    return;
                }
                break;

            case 6:
                if (upgradesInstance.cointsCount_X_timesInstance.skillLevel == 0 || upgradesInstance.cointsCount_X_timesInstance.isRestarted)
                {
                    if (upgradesInstance.cointsCount_X_timesInstance.isRestarted)
                        upgradesInstance.cointsCount_X_timesInstance.TakeAShot();
                    return;
                }
                break;
        }
        // Repeat tap on the skill whose button is up. Both branches return, so the button is not
        // rebuilt, and tapping again after a purchase buys another halving while the window stays
        // open.
        if (shownSkill == skill) 
        {
			// Needs both 25 gems and the open flag; in the last 0.5 s before destruction the flag
			// is already false, so a tap then only clears isTunderGems.
			if (moneyInstance.gems >= 25 && _animParameterSetter.Value) 
			{
				moneyInstance.UpdateGems(-25);
				DowngradeTimeByFiftyPercent ();
			} 
			else 
			{
				isTunderGems = false;
			}
            return;
        }

        shownSkill = skill;
        // Stopping by name cancels the previous button's countdown, so the new button gets a full
        // 2.5 s lifetime.
        StopCoroutine("DestroyGemBtn");
        StartCoroutine("DestroyGemBtn");
        // The old button has to be destroyed here, because its countdown was just stopped and will
        // never do it. If DestroyGemBtn already destroyed it, Unity's object comparison makes the
        // field test false and this is skipped.
        if (_tempBtnObj) Destroy(_tempBtnObj.gameObject);
        _tempBtnObj = Instantiate(downBy50Btn, Vector3.zero, Quaternion.identity);
        // Every button goes under the parent of hammerStrikeInstance's transform, whichever skill
        // was tapped; the anchors below place it within that parent.
        _tempBtnObj.transform.parent = upgradesInstance.hammerStrikeInstance.transform.parent.transform;
        _tempBtnObjRectComp = _tempBtnObj.GetComponent<RectTransform>();
        _animParameterSetter = _tempBtnObj.GetComponent<AnimParameterSetter>();

        // Each skill gets a horizontal slice of the parent at full height, e.g. skill 3 spans 35%
        // to 50% of its width. Zero offsets make the rect fill that slice exactly. Slices run left
        // to right in tap order, with 1–2 and 4–5 overlapping slightly.
        switch (skill)
        {
            case 1:
                _tempBtnObjRectComp.anchorMin = new Vector2(0.033f, 0f);
                _tempBtnObjRectComp.anchorMax = new Vector2(0.19f, 1f);
                _tempBtnObjRectComp.offsetMin = new Vector2(0f, 0f);
                _tempBtnObjRectComp.offsetMax = new Vector2(0f, 0f);
                skillType = SkillType.TunderGems;
                break;

            case 2:
                _tempBtnObjRectComp.anchorMin = new Vector2(0.185f, 0f);
                _tempBtnObjRectComp.anchorMax = new Vector2(0.35f, 1f);
                _tempBtnObjRectComp.offsetMin = new Vector2(0f, 0f);
                _tempBtnObjRectComp.offsetMax = new Vector2(0f, 0f);
                skillType = SkillType.CriticalGems;
                break;

            case 3:
                _tempBtnObjRectComp.anchorMin = new Vector2(0.35f, 0f);
                _tempBtnObjRectComp.anchorMax = new Vector2(0.5f, 1f);
                _tempBtnObjRectComp.offsetMin = new Vector2(0f, 0f);
                _tempBtnObjRectComp.offsetMax = new Vector2(0f, 0f);
                skillType = SkillType.IncreaseTapGems;
                break;

            case 4:
                _tempBtnObjRectComp.anchorMin = new Vector2(0.5f, 0f);
                _tempBtnObjRectComp.anchorMax = new Vector2(0.6575f, 1f);
                _tempBtnObjRectComp.offsetMin = new Vector2(0f, 0f);
                _tempBtnObjRectComp.offsetMax = new Vector2(0f, 0f);
                skillType = SkillType.TornadoGems;
                break;

            case 5:
                _tempBtnObjRectComp.anchorMin = new Vector2(0.655f, 0f);
                _tempBtnObjRectComp.anchorMax = new Vector2(0.812f, 1f);
                _tempBtnObjRectComp.offsetMin = new Vector2(0f, 0f);
                _tempBtnObjRectComp.offsetMax = new Vector2(0f, 0f);
                skillType = SkillType.SecureHeroesGems;
                break;

            case 6:
                _tempBtnObjRectComp.anchorMin = new Vector2(0.812f, 0f);
                _tempBtnObjRectComp.anchorMax = new Vector2(0.9675f, 1f);
                _tempBtnObjRectComp.offsetMin = new Vector2(0f, 0f);
                _tempBtnObjRectComp.offsetMax = new Vector2(0f, 0f);
                skillType = SkillType.CoinMultiplyGems;
                break;
        }
    }

    /// <summary>
    /// Halves the cooldown of the skill in skillType and restarts the countdown, so the open window
    /// lasts a full 2 s again; e.g. 60 becomes 30, and a second purchase before the button closes
    /// makes it 15. The caller charges the gems.
    /// </summary>
    public void DowngradeTimeByFiftyPercent()
    {
        StopCoroutine("DestroyGemBtn");
        StartCoroutine("DestroyGemBtn");
        switch (skillType)
        {
            case SkillType.TunderGems:
                upgradesInstance.hammerStrikeInstance.coolDownTime /= 2;
                break;

            case SkillType.CriticalGems:
                upgradesInstance.criticalChanceInstance.coolDownTime /= 2;
                break;

            case SkillType.IncreaseTapGems:
                upgradesInstance.incleaseTapDamageInstance.coolDownTime /= 2;
                break;

            case SkillType.TornadoGems:
                upgradesInstance.autoTapDamageTornadoInstance.coolDownTime /= 2;
                break;

            case SkillType.SecureHeroesGems:
                upgradesInstance.richMobsTapInstance.coolDownTime /= 2;
                break;

            case SkillType.CoinMultiplyGems:
				upgradesInstance.cointsCount_X_timesInstance.coolDownTime /= 2;
                break;
        }
    }

    /// <summary>
    /// After 2 s the button's flag is cleared, which blocks purchases while it closes. It is
    /// destroyed 0.5 s later, and resetting shownSkill makes the next tap show a fresh button.
    /// </summary>
    IEnumerator DestroyGemBtn()
    {
        yield return new WaitForSeconds(2f);
        _animParameterSetter.Value = false;
        yield return new WaitForSeconds(0.5f);
        // Destroys whichever button is current when the wait ends, which is the one this run was
        // started for, because showing a new button stops the earlier run first.
        Destroy(_tempBtnObj.gameObject);
        shownSkill = 0;
    }
}
