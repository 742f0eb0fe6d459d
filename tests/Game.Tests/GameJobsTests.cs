/*
 * Plays the game scene through Press, Tap and simulated time, starting from PlayerPrefs seeded
 * before Play, and checks the text shown on the HUD and panels, the saved prefs and singleton
 * fields. Play names the player, marks them as returning, loads the scene and runs nine seconds.
 * Coins, gems, stage and levels set in prefs before Play therefore decide the starting state. A
 * panel's rows or cards can only be found after its side-menu button has been pressed, with a
 * second of run time where the panel is built. Several checks take the starting 250 gems as their
 * base.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Heroes, upgrades, skills, prestige, shop, chests, leaderboard and toggles, as a player runs them.
public class GameJobsTests : GameSceneTest
{
	const string Menu = "Canvas/HUD/SideMenu/Menu/";
	const string Panels = "CameraRig/Main Camera/Panels/";
	/// <summary>
	/// Only the first hero row is reached by this path; later rows are taken from FindObjectsOfType
	/// by index.
	/// </summary>
	const string HeroRow = Panels + "HeroPanel(Clone)/targetParent/HeroRow(Clone)/";
	const string PlayerPanel = Panels + "PlayerPanel(Clone)/";
	const string Shop = Panels + "ShopPanel(Clone)/";

	// The shop's card at that index of a list (the cards are clones of one name).
	static CustomUISingle Card(string list, int index)
	{
		// Cards share one clone name, so they are picked by child index under the list's parent.
		// The list string is the suffix after targetParent: Weapon gives targetParentWeapon.
		return GameObject.Find(Shop + "targetParent" + list).transform.GetChild(index).GetComponent<CustomUISingle>();
	}

	[Fact]
	public void AHeroBoughtUnlocksTheNextAttacksAndIsRevivedForGems()
	{
		// With 125 coins the first hero costs 25 and leaves 100, and the second row's buy then
		// leaves 0. The HUD's 3 DPS is the rows' 1 plus 2.
		PlayerPrefs.SetInt("coins", 125);
		PlayerPrefs.SetInt("stageLevel", 5);
		Play(enemiesPerStage: 1, baseHP: 1);
		Press(Menu + "HeroesButton");
		Engine.Run(1);
		Assert.Equal("25", Show(HeroRow + "priceTxt"));
		Press(HeroRow + "upgradeBtn");
		Engine.Run(1);
		Assert.Equal(new[] { "Jennie", "Cleopatra" }, Object.FindObjectsOfType<HeroUISingleObj>().Select(r => r.nameTxt.text));
		Assert.Equal("100", Show("coinsTxt"));
		Assert.Equal("1 DPS Heroes", Show("heroDPStxt"));
		HeroUISingleObj[] rows = Object.FindObjectsOfType<HeroUISingleObj>();
		Press(rows[1].upgradeBtn);
		// The HUD's hero DPS is the rows' sum.
		Assert.Equal(new[] { "DPS - 1", "DPS - 2" }, rows.Select(r => r.dpsTxt.text));
		Assert.Equal("3 DPS Heroes", Show("heroDPStxt"));
		Assert.Equal("0", Show("coinsTxt"));
		Assert.Equal(3, PlayerPrefs.GetInt("unlockedHeroCounter"));
		// The heroes fire at the enemy on their own.
		Press("Canvas/HUD/CloseMenus");
		// Seven seconds of hero fire alone bring the 25 HP enemy down to 10.
		Engine.Run(7);
		Assert.Equal("10 / 25", Show("hpText"));
		// The boss that follows kills it.
		Tap(10);
		// Ten taps end that enemy, and 13 seconds leave time for the following boss to kill the
		// first fighter.
		Engine.Run(13);
		Assert.True(FighterManager.Instance.fighter[0].GetComponent<Fighter>().isKilled);
		Press(Menu + "HeroesButton");
		Engine.Run(1);
		Assert.Equal("Dead Hero", Show(HeroRow + "nameTxt"));
		// The dead hero's row counts down from 3 minutes. Pressing its button drops the countdown
		// to 1 minute and gems from 250 to 225, so the revive costs 25.
		Assert.StartsWith("Revival: 3m:", Show(HeroRow + "dpsTxt"));
		Press(HeroRow + "upgradeBtn");
		Engine.Step(0.02f);
		Assert.StartsWith("Revival: 1m:", Show(HeroRow + "dpsTxt"));
		Assert.Equal("x225", Show("gemsTxt"));

		// A row that a buy unlocked levels its hero up to the next real level too.
		Money.Instance.UpdateCoins(100000);
		// With coins topped up, the second row buys the next hero, whose row is index 2. Nine
		// presses on that row show level 2.
		Press(Object.FindObjectsOfType<HeroUISingleObj>()[1].upgradeBtn);
		HeroUISingleObj nick = Object.FindObjectsOfType<HeroUISingleObj>()[2];
		for (int i = 0; i < 9; i++)
			Press(nick.upgradeBtn);
		Assert.Equal("2", nick.levelTxt.text);
	}

	[Fact]
	public void AHeroRowThatABuyUnlockedLightsItsSkillIcon()
	{
		PlayerPrefs.SetInt("coins", 100000);
		Play();
		Press(Menu + "HeroesButton");
		Engine.Run(1);
		Press(HeroRow + "upgradeBtn");
		HeroUISingleObj cleopatra = Object.FindObjectsOfType<HeroUISingleObj>()[1];
		// Nine presses bring the second hero to level 2, and its first skill icon must then be
		// tinted white.
		for (int i = 0; i < 9; i++)
			Press(cleopatra.upgradeBtn);
		Assert.Equal("2", cleopatra.levelTxt.text);
		Assert.Equal(Color.white, cleopatra.heroSkills[0].color);
	}

	[Fact]
	public void UpgradesSpendCoinsAndTooFewChangeNothing()
	{
		PlayerPrefs.SetInt("coins", 20);
		Play();
		Press(Menu + "PlayerButton");
		Engine.Run(1);
		string[] skills = { "TunderStrike", "CriticalTap", "IncreaseTap", "Tornado", "RichMobs", "CoinMultiplier" };
		// With 20 coins none of the six skill buys may change any Text in the scene. Every Text is
		// snapshotted before, and again after the panel is closed and reopened.
		string[] before = Object.FindObjectsOfType<UnityEngine.UI.Text>().Select(t => t.text).ToArray();
		foreach (string skill in skills)
			Press(PlayerPanel + skill + "UpgradeButton");
		Press("Canvas/HUD/CloseMenus");
		Press(Menu + "PlayerButton");
		Engine.Run(1);
		Assert.Equal(before, Object.FindObjectsOfType<UnityEngine.UI.Text>().Select(t => t.text).ToArray());

		// The player upgrade costs 7, leaving 13 of the 20 coins, and the next price shows 18.
		Press(PlayerPanel + "PlayerUpgradeButton");
		Assert.Equal("Damage 2", Show(PlayerPanel + "PlayerDPTTxt"));
		Assert.Equal("18", Show(PlayerPanel + "PlayerPriceTxt"));
		Assert.Equal("13", Show("coinsTxt"));
		// Topping up to exactly 1100 pays for one buy of each of the six skills. 50 coins remain,
		// so the six buys cost 1050 in all.
		Money.Instance.UpdateCoins(1100 - 13);
		foreach (string skill in skills)
			Press(PlayerPanel + skill + "UpgradeButton");
		Assert.Equal("Damage 4", Show(PlayerPanel + "TunderStrike_DPSTxt"));
		Assert.Equal("Damage 3.50", Show(PlayerPanel + "CriticalTap_DPSTxt"));
		Assert.Equal("TAP DAMAGE x5", Show(PlayerPanel + "IncreaseTap_DPSTxt"));
		Assert.Equal("+ 8 Damage", Show(PlayerPanel + "Tornado_NextDamageTxt"));
		// This skill's duration is read from prefs rather than a Text, and is 11 after the buy.
		Assert.Equal(11, PlayerPrefs.GetFloat("ProtectHeroesdurationTime"));
		Assert.Equal("Multiply x2", Show(PlayerPanel + "CoinMultiplier_DPSTxt"));
		Assert.Equal("305", Show(PlayerPanel + "CoinMultiplier_PriceTxt"));
		Assert.Equal("50", Show("coinsTxt"));
		// The bought second lasts past a run, which ends with the protection.
		Press("Canvas/HUD/CloseMenus");
		// Slot 5 runs that skill: still on at 10.5 seconds and off by 11.5, which matches the
		// stored 11.
		Press("Canvas/HUD/SkillBar/Slot5/Skill5");
		Engine.Run(10.5f);
		Assert.True(TapDamage.Instance.isProtectHeroes);
		Engine.Run(1);
		Assert.False(TapDamage.Instance.isProtectHeroes);
		Press(Menu + "PlayerButton");
		Assert.Equal("Time 11", Show(PlayerPanel + "RichMobs_DPSTxt"));

		// The ninth buy raises the real level, and its gem flies to the counter.
		Money.Instance.UpdateCoins(5000);
		// Eight more upgrades, nine with the first, bring the real level to 2. They spawn a gem
		// that is gone 2 seconds later and counted, taking gems from 250 to 251.
		for (int i = 0; i < 8; i++)
			Press(PlayerPanel + "PlayerUpgradeButton");
		Assert.Equal("2", Show(PlayerPanel + "PlayerLevelTxt"));
		Assert.NotNull(GameObject.Find("Canvas/HUD/GemOnLevelUp/LevelUpGem(Clone)"));
		Engine.Run(2);
		Assert.Null(GameObject.Find("Canvas/HUD/GemOnLevelUp/LevelUpGem(Clone)"));
		Assert.Equal("x251", Show("gemsTxt"));

		// The item and hero bonuses go on each level's own damage, once; a price past the int range
		// stays at its cap.
		PlayerItemUpgrades.Instance.extraAllDamage = 0.5f;
		// With extraAllDamage at 0.5, two buys show Damage 18. The bonus is reset before the next
		// check so that the hero tap bonus of 500000000 stands alone.
		Press(PlayerPanel + "PlayerUpgradeButton");
		Press(PlayerPanel + "PlayerUpgradeButton");
		Assert.Equal("Damage 18", Show(PlayerPanel + "PlayerDPTTxt"));
		PlayerItemUpgrades.Instance.extraAllDamage = 0;
		IncreaseFromHeroSkills.Instance.IncreaseTapDamage = 500000000;
		Press(PlayerPanel + "PlayerUpgradeButton");
		Assert.Equal("Damage 500000013", Show(PlayerPanel + "PlayerDPTTxt"));
		Assert.Equal("2000000000", Show(PlayerPanel + "PlayerPriceTxt"));

		// A hero bought in the frame that opens this panel, before the panel's Start, is bought whole.
		Press(Menu + "HeroesButton");
		Engine.Run(1);
		// The player button is invoked directly rather than through Press, so no frame passes
		// between the panel swap and the hero buy.
		GameObject.Find(Menu + "PlayerButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Press(HeroRow + "upgradeBtn");
		Assert.Equal("1 DPS Heroes", Show("heroDPStxt"));
	}

	[Fact]
	public void SkillsRunTheirTimeThenCoolDownAndGemsHalveTheCooldown()
	{
		PlayerPrefs.SetInt("coins", 1000);
		// Every skill is seeded at level 1 and thunder damage at 2 before Play, so each slot can
		// fire at once.
		foreach (string skill in new[] { "Thunder", "Critical", "IncreaseTap", "Tornado", "ProtectHeroes", "CoinMultiplier" })
			PlayerPrefs.SetInt(skill + "skillLevel", 1);
		PlayerPrefs.SetInt("ThunderskillDamage", 2);
		Play(baseHP: 1000);
		TapDamage tap = TapDamage.Instance;
		Press("Canvas/HUD/SkillBar/Slot1/Skill1");
		Assert.Equal(2, tap.ExtraHammerTapDamage);
		// A thunder tap shakes the camera's target, which settles back at rest.
		Transform target = GameObject.Find("CameraTarget").transform;
		Tap(1);
		// A single tap moves CameraTarget away from its rest position of (0, 0.9, 0).
		Assert.NotEqual(new Vector3(0, 0.9f, 0), target.localPosition);
		// Slots 2 to 6 are pressed in turn, because i runs from 2 to 6 inclusive.
		for (int i = 2; i <= 6; i++)
			Press("Canvas/HUD/SkillBar/Slot" + i + "/Skill" + i);
		Assert.Equal(2, tap.ExtraPlayerTapDamage);
		Assert.True(tap.isProtectHeroes);
		Assert.NotNull(GameObject.Find("Tornado(Clone)"));
		Assert.Equal(2, Money.Instance.coinsCountFor_X_Times_value);
		// While coins count double, a purchase still costs its price.
		Press(Menu + "PlayerButton");
		// The upgrade takes 7 of the 1000 coins, leaving 993, even while the coin multiplier is 2.
		Press(PlayerPanel + "PlayerUpgradeButton");
		Assert.Equal("993", Show("coinsTxt"));
		Press("Canvas/HUD/CloseMenus");

		// After 10.5 seconds the timed skills are off, and the cooldowns read 00:59 on slot 1 and
		// 05:59 on slot 6.
		Engine.Run(10.5f);
		Assert.Equal(1, tap.ExtraPlayerTapDamage);
		Assert.False(tap.isProtectHeroes);
		Assert.Equal(1, Money.Instance.coinsCountFor_X_Times_value);
		Assert.Equal("00:59", Show("Canvas/HUD/SkillBar/Slot1/Skill1/resetTimeOnIconExt"));
		Assert.Equal("05:59", Show("Canvas/HUD/SkillBar/Slot6/Skill6/resetTimeOnIconExt"));
		Engine.Run(10);
		Assert.Equal(new Vector3(0, 0.9f, 0), target.localPosition);
		// Ten seconds later slot 1 has about 49 seconds left. The first press offers the halving
		// button, and the second pays 25 gems, so the next step shows 00:24.
		Press("Canvas/HUD/SkillBar/Slot1/Skill1");
		Assert.NotNull(GameObject.Find("DownBy50Button(Clone)"));
		Press("Canvas/HUD/SkillBar/Slot1/Skill1");
		Assert.Equal("x225", Show("gemsTxt"));
		Engine.Step(0.02f);
		Assert.Equal("00:24", Show("Canvas/HUD/SkillBar/Slot1/Skill1/resetTimeOnIconExt"));
	}

	[Fact]
	public void PrestigeAtLevel300KeepsRelicsAndBonusesAndReloads()
	{
		PlayerPrefs.SetInt("coins", 500);
		PlayerPrefs.SetInt("gems", 100);
		PlayerPrefs.SetInt("stageLevel", 80);
		PlayerPrefs.SetInt("playerRealLevel", 300);
		PlayerPrefs.SetInt("weaponCounterBuy4", 1);
		PlayerPrefs.SetFloat("allExtraDamage", 0.04f);
		Play();
		Press(Menu + "PlayerButton");
		// At level 299 the prestige press leaves prestige at 0 and the stage at 80.
		Upgrades.Instance.playerRealLevel = 299;
		Press(PlayerPanel + "prestigeButton");
		Engine.Run(3);
		Assert.Equal(0, PrestigeManager.Instance.prestige);
		Assert.Equal(80, PlayerPrefs.GetInt("stageLevel"));

		// At level 300 the press resets to prestige 1, 3 relics, stage 1 and 0 coins. The 100
		// gems, the 0.04 damage bonus and the player name survive the reload.
		Upgrades.Instance.playerRealLevel = 300;
		Press(PlayerPanel + "prestigeButton");
		Engine.Run(3);
		Assert.Equal(1, PlayerPrefs.GetInt("prestige"));
		Assert.Equal(3, PlayerPrefs.GetInt("relics"));
		Assert.Equal("1", Show("stageLevelText"));
		Assert.Equal("0", Show("coinsTxt"));
		Assert.Equal("x100", Show("gemsTxt"));
		Assert.Equal(1, PrestigeManager.Instance.prestige);
		Assert.Equal(0.04f, CustomatizationManager.Instance.allExtraDamage);
		Assert.Equal("Ann", LeaderBoardSample.Instance.playerName);
	}

	[Fact]
	public void TheShopSellsForGemsEquipsAndGatesByPrestige()
	{
		PlayerPrefs.SetInt("prestige", 4);
		Play();
		Press(Menu + "ShopButton");
		Engine.Run(1);
		// The fifth weapon card costs 50 of the 250 gems, leaving 200. After the buy it reads
		// Equip and the weapon appears in the left hand.
		CustomUISingle sword = Card("Weapon", 4);
		Assert.Equal("50 Gems", sword.priceTxt.text);
		Press(sword.upgradeBtn);
		Assert.Equal("Equip", sword.priceTxt.text);
		Assert.Equal("x200", Show("gemsTxt"));
		Assert.NotNull(GameObject.Find("Player/HandLeft/Weapon4(Clone)"));
		// Each card bought stores its bonus in its own pref: 0.04 for the weapon and outfit, and
		// 0.4 for touch, compared to 5 places.
		Assert.Equal(0.04f, PlayerPrefs.GetFloat("allExtraDamage"));
		Press(Card("Outfit", 4).upgradeBtn);
		Assert.Equal(0.04f, PlayerPrefs.GetFloat("tunderStrikeOutfit"));
		Press(Card("ClickTouch", 4).upgradeBtn);
		Assert.Equal(0.4, PlayerPrefs.GetFloat("extraChestCoinsTouchClick"), 5);
		// Card 0 equips the first weapon: weaponCounter becomes 0 and its model shows.
		Press(Card("Weapon", 0).upgradeBtn);
		Assert.Equal(0, PlayerPrefs.GetInt("weaponCounter"));
		Assert.NotNull(GameObject.Find("Player/HandLeft/Weapon0(Clone)"));

		// Prestige 4 buys the second orb (3 + 1) but not the hat, touch or outfit the cards price
		// at 5, 6 and 7.
		string[] lists = { "Gloves", "Hat", "ClickTouch", "Outfit" };
		CustomUISingle[] second = lists.Select(l => Card(l, 1)).ToArray();
		Assert.Equal(new[] { "Prestige 4", "Prestige 5", "Prestige 6", "Prestige 7" }, second.Select(c => c.priceTxt.text));
		foreach (CustomUISingle card in second)
			Press(card.upgradeBtn);
		Assert.Equal(new[] { "Equip", "Prestige 5", "Prestige 6", "Prestige 7" }, second.Select(c => c.priceTxt.text));
		// Only the orb's index-1 counter pref records a purchase.
		Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { "orb", "hat", "clickTouch", "outfit" }.Select(k => PlayerPrefs.GetInt(k + "CounterBuy1")));
	}

	[Fact]
	public void TheFairyBringsAChestWhoseGemsAreCollected()
	{
		PlayerPrefs.SetInt("stageLevel", 5);
		Play();
		// After 65 seconds the fairy has come down below y 5, and clicking its chest then waiting
		// 6 seconds leaves some gem pickups.
		Engine.Run(65);
		Transform fairy = RotateFairy.Instance.transform;
		Assert.True(fairy.position.y < 5);
		Engine.Click(GameObject.Find("Fairy/ChestRoot"));
		Engine.Run(6);
		int gems = Object.FindObjectsOfType<CollectGem>().Length;
		Assert.True(gems > 0);
		// Twenty more seconds add each pickup to the 250 gems, send the fairy back to y 12 and put
		// a chest under ChestStart again.
		Engine.Run(20);
		Assert.Equal("x" + (250 + gems), Show("gemsTxt"));
		Assert.Equal(12f, fairy.position.y);
		Assert.NotNull(GameObject.Find("Fairy/ChestStart/ChestRoot/Chest"));
	}

	[Fact]
	public void TheLeaderboardHidesAfterFiveSecondsAndTheTogglesMute()
	{
		Play();
		Animator board = GameObject.Find("Canvas/HUD/LeaderBoardPanel").GetComponent<Animator>();
		// The button sets the board's Showed flag, and the flag is cleared by 5.1 seconds.
		Press("Canvas/HUD/LeaderBoardButton");
		Assert.True(board.GetBool("Showed"));
		Engine.Run(5.1f);
		Assert.False(board.GetBool("Showed"));

		AudioSource music = GameObject.Find("SoundMusic").GetComponent<AudioSource>();
		AudioSource[] sounds = SoundManager.Instance.GetComponents<AudioSource>();
		Assert.True(music.isPlaying);
		// The sound toggle zeroes every AudioSource on the sound manager but leaves the music at
		// 1. The music toggle then zeroes the music, and a second sound toggle restores the sounds
		// to 1.
		Press("Canvas/HUD/SoundToggle");
		Assert.False(GlobalVars.Instance.soundOn);
		Assert.All(sounds, s => Assert.Equal(0, s.volume));
		Assert.Equal(1, music.volume);
		Press("Canvas/HUD/MusicToggle");
		Assert.Equal(0, music.volume);
		Press("Canvas/HUD/SoundToggle");
		Assert.All(sounds, s => Assert.Equal(1, s.volume));
	}
}
