/*
 * Walks the game scene's main loop: naming at start-up, tapping enemies for coins, stage and boss
 * progress, and quitting then reloading from saved prefs. Most tests call Play, which names the
 * player and runs past start-up. The first test calls StartGame itself to watch the naming wait,
 * and the last calls it after Engine.Reset to load what the quit saved. Each Engine.Run length is
 * picked so that its check falls after what it waits for, such as coins reaching the counter or
 * the next enemy arriving.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's jobs through the scene as the example builds it.
public class GameTests : GameSceneTest
{
	[Fact]
	public void StartUpWaitsForANameThenShowsTheHud()
	{
		StartGame();
		Engine.Run(8);
		// A blank name keeps the black panel up. A real name removes it and starts the HUD at
		// stage 1, with 1 tap damage, 250 gems and the tutorial on.
		LeaderBoardSample.Instance.SetPlayerName(" ");
		Engine.Run(2);
		Assert.NotNull(GameObject.Find("BlackPanel"));
		LeaderBoardSample.Instance.SetPlayerName("Ann");
		Engine.Run(2);
		Assert.Null(GameObject.Find("BlackPanel"));
		Assert.NotNull(GameObject.Find("Elf(Clone)"));
		Assert.True(TutorialManager.Instance.isTutorialFirstTime);
		Assert.Equal("1", Show("stageLevelText"));
		Assert.Equal("0 DPS Heroes", Show("heroDPStxt"));
		Assert.Equal("1 Tap Damage", Show("tapDPStxt"));
		Assert.Equal("x250", Show("gemsTxt"));
		Assert.Equal("Ann", PlayerPrefs.GetString("playerName"));
		// Coins enough for the hero step before the intro ends: its guide stays with the arrow.
		Money.Instance.coins = 30;
		// Twenty seconds later both the arrow and the guide are still present.
		Engine.Run(20);
		Assert.NotNull(GameObject.Find("Arrow(Clone)"));
		Assert.NotNull(GameObject.Find("Elf(Clone)"));
	}

	[Fact]
	public void TapsKillTheEnemyAndItsCoinsAreCredited()
	{
		Play();
		// A second side-menu button replaces the open panel, so closing the menus leaves none.
		Press("Canvas/HUD/SideMenu/Menu/HeroesButton");
		Press("Canvas/HUD/SideMenu/Menu/PlayerButton");
		Assert.Equal(1, GameObject.Find("CameraRig/Main Camera/Panels").transform.childCount);
		Press("Canvas/HUD/CloseMenus");
		Assert.Equal(0, GameObject.Find("CameraRig/Main Camera/Panels").transform.childCount);
		// Each tap takes 1 of the 10 HP: four leave 6, and six more kill the enemy and drop 3 coin
		// pickups.
		Tap(4);
		Assert.Equal("6 / 10", Show("hpText"));
		Assert.NotNull(GameObject.Find("DamageNumber(Clone)"));
		Tap(6);
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<CollectCoin>().Length);
		// While the next enemy arrives a tap deals nothing.
		Tap(1);
		// Two seconds later the new enemy is at its full 10 HP and the kill counter reads 1.
		// Twelve more seconds let the coins land, crediting and saving 3.
		Engine.Run(2);
		Assert.Equal("10 / 10", Show("hpText"));
		Assert.Equal("1 / 10", Show("killsText"));
		Engine.Run(12);
		Assert.Equal("3", Show("coinsTxt"));
		Assert.Equal(3, PlayerPrefs.GetInt("coins"));
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<CollectCoin>());
	}

	[Fact]
	public void KillsAdvanceTheStageAndSwapABackground()
	{
		// Two enemies of 2 HP make a stage: two taps each, with pauses for arrivals, reach stage
		// 2, and exactly one background object is new.
		Play(enemiesPerStage: 2, baseHP: 2);
		GameObject[] before = LevelManager.Instance.myObjsBackgrounds.ToArray();
		Tap(2);
		Engine.Run(2);
		Tap(2);
		Engine.Run(3);
		Assert.Equal("2", Show("stageLevelText"));
		Assert.Equal(2, Enemy.Instance.enemyLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("stageLevel"));
		Assert.Single(LevelManager.Instance.myObjsBackgrounds.Except(before));
	}

	[Fact]
	public void ABossWonPassesTheStage()
	{
		PlayerPrefs.SetInt("stageLevel", 5);
		Play(enemiesPerStage: 1, baseHP: 1);
		// With 1 HP enemies, 25 taps reach the boss at 125 HP with a 30 second timer. Setting
		// player damage to 200 ends it in one tap, and stage 6 follows.
		Tap(25);
		Engine.Run(2);
		Assert.True(Enemy.Instance.isBoss);
		Assert.Equal("125 / 125", Show("hpText"));
		Assert.Equal("30", Show("bossTimerText"));
		Upgrades.Instance.playerDamage = 200;
		Tap(1);
		Assert.False(Enemy.Instance.stillBossFight);
		Engine.Run(2);
		Assert.Equal("6", Show("stageLevelText"));
		Assert.False(Enemy.Instance.isBoss);
	}

	[Fact]
	public void ABossTimedOutReplaysTheStageAndHintsOnce()
	{
		PlayerPrefs.SetInt("stageLevel", 5);
		Play(enemiesPerStage: 1, baseHP: 1);
		// A side-menu button sends off only the hint's elf: none is on screen yet.
		Press("Canvas/HUD/SideMenu/Menu/HeroesButton");
		Press("Canvas/HUD/CloseMenus");
		// The hint pref is still unset before the boss times out.
		Assert.False(PlayerPrefs.HasKey("ContextualBoss"));
		Tap(25);
		Engine.Run(2);
		Assert.True(Enemy.Instance.isBoss);
		// 31 seconds outlast the 30 second boss timer.
		Engine.Run(31);
		Assert.Equal("Time's up!", Show("TitleText"));
		// Its attacks clash swords over where the enemy stands.
		Vector3 stand = GameObject.Find("EnemyStand").transform.position;
		Transform[] clashes = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "SwordClashFX(Clone)").ToArray();
		Assert.NotEmpty(clashes);
		// Each clash sits exactly over the stand on x and z, at most 1.5 above it.
		Assert.All(clashes, t => Assert.True(t.position.x == stand.x && t.position.z == stand.z && t.position.y - stand.y <= 1.5f));
		GameObject elf = GameObject.Find("Elf(Clone)");
		Assert.NotNull(elf);
		// This menu press records the hint in prefs. Two seconds later stage 5 is replayed with
		// the elf within 0.5 of its third target.
		Press("Canvas/HUD/SideMenu/Menu/HeroesButton");
		Assert.Equal(1, PlayerPrefs.GetInt("ContextualBoss"));
		Engine.Run(2);
		Assert.False(Enemy.Instance.isBoss);
		Assert.Equal("5", Show("stageLevelText"));
		Assert.True(TutorialManager.Instance.isBossContextualTutorial);
		Assert.True(Vector3.Distance(elf.transform.position, GameObject.Find("ElfTarget3").transform.position) < 0.5f);
	}

	[Fact]
	public void QuitSavesAndTheNextRunLoadsAndRewardsTheAbsence()
	{
		// One tap kills a 1 HP enemy, 2 gold is added, and 13 seconds let the coins land. Quitting
		// then saves 3 coins, stage 1, a quit time and over 15 seconds of play.
		Play(baseHP: 1);
		Tap(1);
		Money.Instance.UpdateGold(2);
		Engine.Run(13);
		Application.Quit();
		Assert.Equal(3, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("stageLevel"));
		Assert.NotEqual("", PlayerPrefs.GetString("quitTime"));
		Assert.True(PlayerPrefs.GetFloat("totalPlayTime") > 15);
		// Away for 21 minutes: two comeback chests.
		PlayerPrefs.SetString("quitTime", DateTime.Now.AddMinutes(-21).ToString());
		PlayerPrefs.Save();

		// Resetting the engine and pointing prefs back at the saved file carries the saved values
		// into the restart.
		Engine.Reset();
		PlayerPrefs.FilePath = prefsPath;
		StartGame();
		Engine.Run(4);
		// A returning player skips the name panel and the guide. The 21 minutes away give two
		// chests, and clicking one adds coins within 13 seconds.
		Assert.False(GameObject.Find("Canvas").transform.Find("NamePanel").gameObject.activeSelf);
		Assert.Null(GameObject.Find("Elf(Clone)"));
		Assert.Equal("3", Show("coinsTxt"));
		Assert.Equal("2", Show("goldShopTxt"));
		OpenChest4ComeBackReward[] chests = UnityEngine.Object.FindObjectsOfType<OpenChest4ComeBackReward>();
		Assert.Equal(2, chests.Length);
		Engine.Click(chests[0].gameObject);
		Engine.Run(13);
		Assert.True(Money.Instance.coins > 3);
	}
}
