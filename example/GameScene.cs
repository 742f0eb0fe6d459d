// The game's scenes as the Unity editor held them: scene 0 with TinyStarter, and "SHOP" with every
// manager, the UI its fields point at, the scene buttons and the prefabs the scripts instantiate.
// Art is blank placeholders; all behaviour is the game's own scripts.
using System;
using System.Linq;
using System.Reflection;
using PRINOFEN;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Builds the scenes in code. Later sections of BuildShop reuse objects made by earlier ones (cam,
/// hud, enemyStand, coin, gem, coinFX, gemPickup, fighters), so moving a section above the objects
/// it reads breaks it.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// The order matters: Hero maps index 0, 1 and 2 to the three warrior components in this order,
	/// and HeroPanel loads the profile sprites in the same order.
	/// </summary>
	static readonly string[] heroNames = { "Jennie", "Cleopatra", "Nick" };
	/// <summary>
	/// Skill reads this array at slot index minus one, so slot 1 gets "Thunder" and slot 6 gets
	/// "CoinMultiplier". The six entries match the six Skill calls in BuildShop.
	/// </summary>
	static readonly string[] skillNames = { "Thunder", "Critical", "IncreaseTap", "Tornado", "ProtectHeroes", "CoinMultiplier" };

	/// <summary>
	/// Only delegates are passed to Engine here, so neither scene's objects are created by this
	/// call.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("Starter", () => Add<TinyStarter>("TinyStarter"));
		Engine.AddScene("SHOP", BuildShop);
	}

	static void BuildShop()
	{
		// Camera rig: the main camera that follows the player's camera target (which shakes), the
		// panels' anchor.
		GameObject cam = Obj("Main Camera", Obj("CameraRig", null, 0, 1, -8).transform, 0, 0.9f, 0);
		// Unity's Camera.main looks for the "MainCamera" tag, so this tag is how other scripts
		// find the camera.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		SmoothFollowCS follow = cam.AddComponent<SmoothFollowCS>();
		follow.distance = 8;
		follow.height = 1;
		// The Panels anchor sits 2 units in front of the camera and is handed to Money as
		// cameraUI_refPosition.
		Transform panels = Obj("Panels", cam.transform, 0, 0, 2).transform;

		// The hero and the enemy's stand.
		GameObject player = Obj("Player");
		player.AddComponent<Animator>();
		player.AddComponent<AnimationControler>();
		// The camera follows a CameraShake child of the player, not the player itself. The child
		// is raised 0.9 to match the camera's own 0.9 offset inside the rig.
		follow.target = Add<CameraShake>("CameraTarget", player.transform).transform;
		follow.target.localPosition = new Vector3(0, 0.9f, 0);
		// One stand at (0, 0, 3) serves as the enemy's position, the bonus chest's parent, the
		// heroes' target and the sword-clash spawn point.
		Transform enemyStand = Obj("EnemyStand", null, 0, 0, 3).transform;

		Transform canvas = Obj("Canvas").transform;
		Transform hud = Obj("HUD", canvas).transform;

		// Sounds: every Sound shares the manager's AudioSource; the music has its own object.
		SoundManager sounds = Obj("SoundManager").AddComponent<AudioSource>().gameObject.AddComponent<SoundManager>();
		// Reflection picks every public field of type Sound. Each of these fields must already
		// hold a Sound object once the component is added, because the loop sets clip on the value
		// it reads.
		foreach (FieldInfo f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(Sound)))
		{
			// Lengths are chosen by exact field name: introMessageSound gets 8, BossFailSound gets
			// 4, and every other Sound gets 1.
			float length = f.Name == "introMessageSound" ? 8 : f.Name == "BossFailSound" ? 4 : 1;
			((Sound)f.GetValue(sounds)).clip = Clip(f.Name, length);
		}
		AudioSource music = Obj("SoundMusic").AddComponent<AudioSource>();
		music.clip = Clip("Music", 60);
		music.loop = music.playOnAwake = true;

		GameObject coinFX = Prefab("CoinFX");
		GameObject coinText = Prefab("CoinText", go => go.AddComponent<UpdateText>().txt = Label("Text", go.transform));
		GameObject coin = Prefab("Coin", go => Pickup<CollectCoin>(go, coinFX, coinText));
		// This is kept as a delegate because it builds both the Gem prefab and each of the five
		// gems in the FiveGems reward further down.
		Action<GameObject> gemPickup = go => Pickup<CollectGem>(go, coinFX, coinText).itemType = CollectCoin.ItemType.isGem;
		GameObject gem = Prefab("Gem", gemPickup);
		GameObject rewardCoin = Prefab("RewardCoin", go => Pickup<CollectVideoRewardCoin>(go, coinFX, coinText).itemType = CollectCoin.ItemType.isRewardCoin);

		// Where coins and gems fly to.
		MoneyCanvas moneyCanvas = Add<MoneyCanvas>("MoneyCanvas", cam.transform);
		moneyCanvas.transform.localPosition = new Vector3(-2, 1.5f, 3);
		// The "coinTarget" tag and the trigger collider together mark the point that collected
		// coins fly to.
		moneyCanvas.tag = "coinTarget";
		moneyCanvas.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		moneyCanvas.firstTarget = Obj("CoinIcon", moneyCanvas.transform).transform;
		Obj("CoinIconScale", moneyCanvas.transform).transform.localScale = Vector3.one * 0.5f;
		GameObject gemsPanel = Anim("GemsPanel", hud).gameObject;
		// The world position is set after the A/B/C chain is parented, so the target lands at (2,
		// 2.5, -5) whatever offsets the chain carries.
		GameObject gemTarget = Obj("GemTarget", Obj("C", Obj("B", Obj("A", gemsPanel.transform).transform).transform).transform);
		gemTarget.transform.position = new Vector3(2, 2.5f, -5);
		gemTarget.tag = "gemTarget";
		gemTarget.AddComponent<BoxCollider>().isTrigger = true;
		gemTarget.AddComponent<GemTarget>();

		// Enemy: the manager that outlives each model, its models and its UI.
		Enemy enemy = Add<Enemy>("Enemy");
		enemy.enemyPosition = enemyStand;
		// Two regular models and a separate boss model are built. Each is its own prefab, and each
		// gets a controller from EnemyMecanim.
		enemy.enemyModels = new[] { EnemyModel("Orc"), EnemyModel("Goblin") };
		enemy.bossModel = EnemyModel("Boss");
		enemy.coinObj = coin;
		GameObject title = Obj("Title", hud);
		title.AddComponent<Animator>();
		title.AddComponent<OnEnableUI>();
		enemy.titleCenterText = Label("TitleText", title.transform);
		Wire(enemy, hud);
		BonusChest bonusChest = Add<BonusChest>("BonusChest", enemyStand);
		bonusChest.coinObj = coin;
		// The bonus chest starts disabled, with its coin prefab already assigned.
		bonusChest.enabled = false;

		// Heroes.
		FighterManager fighters = Add<FighterManager>("FighterManager");
		fighters.heroTarget = enemyStand;
		GameObject fireBall = Prefab("FireBall", go => go.AddComponent<FireBallHeroe>());
		// Select's index passes 0, 1 and 2 to Hero, and all three heroes share the one FireBall
		// prefab.
		fighters.fighter = heroNames.Select((name, i) => Hero(name, i, fireBall)).ToArray();

		// Tap damage.
		TapDamage tap = Add<TapDamage>("TapDamage");
		tap.damageIndicator = Prefab("DamageNumber", go => go.AddComponent<UpdateText>().txt = Label("Text", go.transform));
		tap.tunderstrikeObj = Prefab("ThunderStrikeFX");
		tap.criticalTapObjFx = Prefab("CriticalFX");
		tap.increaseTapFireRingTapObjFx = Prefab("FireRingFX");
		// Three tap-effect images are created under the HUD, named TapFX0 to TapFX2.
		tap.tapPositionImagesFX = Enumerable.Range(0, 3).Select(i => Add<Image>("TapFX" + i, hud)).ToArray();
		tap.DefautColor = Color.white;
		Wire(tap, hud);

		// Skills, their bar and the skill upgrades.
		SkillsManager skills = Add<SkillsManager>("SkillsManager");
		skills.downBy50Btn = Prefab("DownBy50Button", go =>
		{
			go.AddComponent<Image>();
			go.AddComponent<Button>();
			AnimParameterSetter shown = go.AddComponent<AnimParameterSetter>();
			shown.ParamName = "Showed";
			// The button prefab's parameter setter is told to set "Showed" to true.
			shown.Value = true;
		});
		Upgrades upgrades = Add<Upgrades>("Upgrades");
		Transform skillBar = Obj("SkillBar", hud).transform;
		// The second argument is the slot index (1 to 6). It picks the skill's name and scales its
		// cooldown, price and damage in Skill.
		upgrades.hammerStrikeInstance = Skill<HammerStrike>(skillBar, 1);
		upgrades.criticalChanceInstance = Skill<CriticalChance>(skillBar, 2);
		upgrades.incleaseTapDamageInstance = Skill<IncleaseTapDamage>(skillBar, 3);
		upgrades.autoTapDamageTornadoInstance = Skill<AutoTapDamage>(skillBar, 4);
		upgrades.richMobsTapInstance = Skill<RichMobsTap>(skillBar, 5);
		upgrades.cointsCount_X_timesInstance = Skill<CointsCount_X_times>(skillBar, 6);

		// Money, the side menu and its panels.
		Money money = Add<Money>("Money");
		money.cameraUI_refPosition = panels;
		// Only the first hero is handed to Money as a helper.
		money.HelperHerosObj = new[] { fighters.fighter[0] };
		// The panel order is the menu index: 0 hero, 1 player, 2 shop, 3 video. The extra AdButton
		// below opens index 3 directly.
		money.HelperMenuNewObj = new[] { HeroPanel(), PlayerPanel(), ShopPanel(), VideoPanel() };
		Transform sideMenu = Obj("SideMenu", hud).transform;
		money.UI_SideMenu = Obj("Menu", sideMenu);
		// The OpenMenu button is stored as UI_SideMenuClose and starts inactive.
		money.UI_SideMenuClose = Btn("OpenMenu", hud, money.OpenSideMenu).gameObject;
		money.UI_SideMenuClose.SetActive(false);
		Btn("CloseMenu", money.UI_SideMenu.transform, money.CloseSideMenu);
		string[] menu = { "HeroesButton", "PlayerButton", "ShopButton", "VideoButton" };
		// Select hands each button its own i as a parameter, so every BringUpgradesMenu closure
		// opens its own panel.
		money.buttonsImages = menu.Select((name, i) =>
		{
			// Each closes the open panel before it opens its own, and sends the boss hint's elf off.
			Button button = Btn(name, money.UI_SideMenu.transform, money.TurnOffUI);
			button.onClick.AddListener(() => money.BringUpgradesMenu(i));
			// TutorialManager.Instance is read only when the button is clicked. It does not need
			// to exist yet, and the TutorialManager is in fact added further down.
			button.onClick.AddListener(() => TutorialManager.Instance.StartCoroutine("StopElfTalkOnButtonTap"));
			return button.image;
		})
			.Concat(new[] { Btn("AdButton", hud, () => money.BringUpgradesMenu(3)).image }).ToArray();
		Btn("CloseMenus", hud, money.TurnOffUI);
		money.UIparentObj = Obj("GemOnLevelUp", hud);
		money.UIGemOnLevelUpObj = Prefab("LevelUpGem", go =>
		{
			go.AddComponent<RectTransform>();
			// The gem flies to the counter; its clip's last event hands it over.
			GameObject flying = Anim("Gem", go.transform).gameObject;
			flying.AddComponent<Image>();
			AnimationClip flight = Asset<AnimationClip>("GemFlight");
			flight.length = 1.5f;
			// The event time equals the clip length, so the handover fires at the clip's very end.
			// Keep the two values equal when changing either one.
			flight.AddEvent(new AnimationEvent { functionName = "GemReward", time = 1.5f });
			flying.AddComponent<Animation>().clip = flight;
		});
		Wire(money, hud);

		GameManager game = Add<GameManager>("GameManager");
		game.logoVontainer = Add<Image>("Logo", hud);
		game.logoVontainer.gameObject.AddComponent<AnimParameterSetter>().ParamName = "Showed";
		GameObject blackPanel = Anim("BlackPanel", Obj("Intro", canvas).transform).gameObject;
		// Anim returns the panel's AnimParameterSetter, so this GetComponent finds it. Setting
		// Value to true starts the intro panel shown.
		blackPanel.GetComponent<AnimParameterSetter>().Value = true;
		game.blackPanel = blackPanel;
		game.animGold = Anim("GoldCounter", hud);
		game.animStage = Anim("StageCounter", hud);
		game.Coins4RPChestObj = Prefab("ComeBackChest", go =>
		{
			Chest<OpenChest4ComeBackReward>(go, coin, gem, coinFX);
		});
		game.applicationQuitUIObj = Prefab("QuitPopup", go => Popup<ExitGame>(go, "Stay", "Exit"));
		game.applicationRateUIObj = Prefab("RatePopup", go => Popup<RateGame>(go, "Later", "Rate"));
		game.canBuyColor = Color.white;
		// The colour for items that cannot be bought is a dark brown, (0.412, 0.298, 0).
		game.canNotBuyColor = new Color(0.412f, 0.298f, 0, 1);
		Wire(game, hud);
		Btn("RateButton", hud, game.RateUISetObj);

		GlobalVars globals = Add<GlobalVars>("GlobalVars");
		// Both toggles flip the GlobalVars flags at click time; nothing is stored in the buttons
		// themselves.
		Btn("SoundToggle", hud, () => globals.soundOn = !globals.soundOn);
		Btn("MusicToggle", hud, () => globals.musicOn = !globals.musicOn);
		LeaderBoardSample board = Add<LeaderBoardSample>("LeaderBoard");
		board.namePanel = Label("NamePanel", canvas, "Enter your name").gameObject;
		AnimParameterSetter boardPanel = Anim("LeaderBoardPanel", hud);
		Btn("LeaderBoardButton", hud, boardPanel.TriggerShowed);

		LevelManager levels = Add<LevelManager>("LevelManager");
		// Each level gets two background prefabs, named name+0 and name+1.
		levels.levelBackgrounds = Backgrounds("Forest");
		levels.levelBackgroundsLevel_02 = Backgrounds("Desert");
		levels.levelBackgroundsLevel_03 = Backgrounds("Snow");
		// There are four background slots: three side by side at z 20, and one further back at z
		// 40.
		levels.levelBackgroundsSlots = Points("BackgroundSlot", levels.transform,
			new Vector3(0, 0, 20), new Vector3(20, 0, 20), new Vector3(-20, 0, 20), new Vector3(0, 0, 40)).Select(t => t.gameObject).ToArray();

		TutorialManager tutorial = Add<TutorialManager>("TutorialManager");
		tutorial.tutorialElf = Prefab("Elf", go => Painted(Add<MeshRenderer>("Body", go.transform)));
		tutorial.arrowObj = Prefab("Arrow");
		tutorial.arrowObjHero = Prefab("HeroArrow");
		// The elf targets are four points in front of the camera. The arrow targets below are
		// three more, two of them closer, at z 2.
		tutorial.elfTargets = Points("ElfTarget", cam.transform, new Vector3(1, 0, 3), new Vector3(1.5f, 0, 3), new Vector3(-1, 0, 3), new Vector3(0, 1, 3));
		tutorial.cameraTarget = cam;
		tutorial.arrowTargets = Points("ArrowTarget", cam.transform, new Vector3(-1, -1, 3), new Vector3(0, 0, 2), new Vector3(0, -0.5f, 2));
		Wire(tutorial);

		PrestigeManager prestige = Add<PrestigeManager>("PrestigeManager");
		// PrestigeManager gets the camera's SmoothFollowCS component.
		prestige.allanFordComp = follow;

		CustomatizationManager custom = Add<CustomatizationManager>("CustomatizationManager");
		int[] prices = { 50, 100, 200 };
		// All six price fields hold the same array instance, so changing an element through one
		// field changes it for all six.
		custom.WeaponPrice = custom.orcPrice = custom.hatPrice = custom.clickTouchPrice = custom.outfitPrice = custom.auraPrice = prices;
		custom.weapons = Items("Weapon");
		custom.orbs = Items("Orb");
		custom.hats = Items("Hat");
		// Seven colours run from red at i = 0 towards orange: i = 6 gives (1, 0.857, 0).
		custom.clickTouchColor = Enumerable.Range(0, 7).Select(i => new Color(1, i / 7f, 0, 1)).ToArray();
		custom.outfits = Enumerable.Range(0, 7).Select(i => Asset<Texture>("Outfit" + i)).ToArray();
		custom.aurasTextures = Enumerable.Range(0, 7).Select(i => Asset<Texture2D>("Aura" + i)).ToArray();
		custom.head = Obj("Head", player.transform);
		custom.handLeft = Obj("HandLeft", player.transform);
		custom.handRight = Obj("HandRight", player.transform);
		Wire(custom, player.transform);

		Add<PlayerItemUpgrades>("PlayerItemUpgrades");
		Add<IncreaseFromHeroSkills>("IncreaseFromHeroSkills");
		AdManager ads = Add<AdManager>("AdManager");
		ads.coinReward = rewardCoin;
		ads.gemsReward = Prefab("FiveGems", go =>
		{
			// The five gems are spaced 1.5 apart along x: -3, -1.5, 0, 1.5 and 3.
			for (int i = 0; i < 5; i++) gemPickup(Obj("Gem", go.transform, 1.5f * (i - 2), 0, 0));
		});
		Wire(ads, hud);
		// Nothing else in this method assigns rewardWindow, so it must be non-null after the Wire
		// call above.
		ads.rewardWindow.SetActive(false);
		Add<AnalyticsManager>("AnalyticsManager");
		Add<SetUpPush>("SetUpPush");
		Add<MouseCursor>("MouseCursor");
		Wire(Add<TVTarget>("TVTarget", cam.transform)).transform.localPosition = new Vector3(0, 0, 4);
		VideoAdOfferPanel offer = Add<VideoAdOfferPanel>("VideoOfferPanel", hud);
		AnimParameterSetter offerShown = offer.gameObject.AddComponent<AnimParameterSetter>();
		offerShown.ParamName = "Showed";
		// Both buttons only set the offer's "Showed" value to false.
		offer.watchBtn = Btn("Watch", offer.transform, () => offerShown.Value = false);
		offer.dontWatchBtn = Btn("Dont", offer.transform, () => offerShown.Value = false);
		Wire(offer);
		Add<FX_Manager>("FX_Manager").swordClashFX = Prefab("SwordClashFX");
		// Sword-clash effects are spawned at the enemy stand.
		FX_Manager.Instance.swordClashFXPosToSpawn = enemyStand;

		// The fairy and its chest, high above the stage.
		RotateFairy fairy = Add<RotateFairy>("Fairy");
		// The fairy starts at its top point, and its bottom point is 9 units lower at the same x
		// and z.
		fairy.transform.position = new Vector3(3, 12, 4);
		fairy.targetTop = Obj("FairyTop", null, 3, 12, 4).transform;
		fairy.targetBottom = Obj("FairyBottom", null, 3, 3, 4).transform;
		Add<Animator>("FairyModel", fairy.transform);
		GameObject chestRoot = Obj("ChestRoot", fairy.transform, 0, -1, 0);
		// ChestStart sits beside ChestRoot at the same offset, not under it. The chest's startPos
		// therefore hangs from an object that the chest's own root does not carry.
		GameObject chestStart = Obj("ChestStart", fairy.transform, 0, -1, 0);
		ClickChest clickChest = chestRoot.AddComponent<ClickChest>();
		chestRoot.AddComponent<BoxCollider>();
		OpenChest openChest = Chest<OpenChest>(Obj("Chest", chestRoot.transform), coin, gem, coinFX);
		openChest.startPos = Obj("StartPos", chestStart.transform).transform;
		openChest.VideoRewardTV = Prefab("VideoTV", go =>
		{
			go.AddComponent<BoxCollider>();
			WatchVideoTV tv = go.AddComponent<WatchVideoTV>();
			tv.gemObj = gem;
			tv.clickFX_Obj = coinFX;
			Wire(tv);
		});
		// Clicking the chest deals with two parts: the chest body and its cover.
		clickChest.chestParts = new[] { openChest.gameObject, openChest.coverObj };
	}

	// A coin or gem: a body collider; a coin's flight turns it off, so a trigger of its own reaches
	// the target, while a gem's flight makes its one collider the trigger.
	static T Pickup<T>(GameObject go, GameObject fx, GameObject text) where T : CollectCoin
	{
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		go.AddComponent<SphereCollider>();
		// The check is for the exact type. CollectCoin and CollectVideoRewardCoin get the extra
		// trigger, and only CollectGem skips it.
		if (typeof(T) != typeof(CollectGem)) go.AddComponent<BoxCollider>().isTrigger = true;
		T pickup = go.AddComponent<T>();
		pickup.ClickCoin_FX = fx;
		pickup.textInfoObj = text;
		return pickup;
	}

	// A popup with its animation and its two buttons, left and right.
	static T Popup<T>(GameObject go, string left, string right) where T : UIPopup
	{
		// Like the other panels, the popup is driven through the "Showed" parameter.
		go.AddComponent<AnimParameterSetter>().ParamName = "Showed";
		T popup = go.AddComponent<T>();
		popup.leftBtn = Btn(left, go.transform);
		popup.rightBtn = Btn(right, go.transform);
		return popup;
	}

	static T Chest<T>(GameObject go, GameObject coin, GameObject gem, GameObject fx) where T : OpenChest
	{
		go.AddComponent<BoxCollider>();
		Rigidbody body = go.AddComponent<Rigidbody>();
		// The chest body is kinematic with gravity off, so it stays where it is placed.
		body.isKinematic = true;
		body.useGravity = false;
		T chest = go.AddComponent<T>();
		chest.coinObj = coin;
		chest.gemObj = gem;
		chest.OpenChest_FX = fx;
		// The cover sits 0.5 above the chest. Its start marker uses the same offset, and the
		// chest's marker sits at the chest's origin, so both markers record the closed pose.
		chest.coverObj = Obj("Cover", go.transform, 0, 0.5f, 0);
		chest.coverObj.AddComponent<Rigidbody>().isKinematic = true;
		chest.chestObjStartPos = Obj("ChestStartPos", go.transform);
		chest.coverObjStartPos = Obj("CoverStartPos", go.transform, 0, 0.5f, 0);
		return chest;
	}

	static GameObject EnemyModel(string name)
	{
		return Prefab(name, go =>
		{
			go.AddComponent<Animator>().runtimeAnimatorController = EnemyMecanim();
			go.AddComponent<BoxCollider>();
			go.AddComponent<AnimationControlerEnemy>();
		});
	}

	// An enemy's controller: Idle, and Attack01 on its trigger, whose clip clashes the swords halfway.
	static RuntimeAnimatorController EnemyMecanim()
	{
		AnimationClip attack = Asset<AnimationClip>("Attack01");
		attack.length = 1;
		// With a clip length of 1, the event at 0.5 fires halfway through the attack.
		attack.AddEvent(new AnimationEvent { functionName = "TriggerSoundClashSword", time = 0.5f });
		AnimatorState idle = new AnimatorState { name = "Idle" };
		AnimatorState attacking = new AnimatorState { name = "Attack01", clips = new[] { attack } };
		// Idle moves to Attack01 when the TriggerAttack01 trigger is set. Attack01 returns to Idle
		// on exit time, with no condition.
		idle.transitions = new[] { new AnimatorTransition { destinationState = attacking, parameter = "TriggerAttack01", mode = AnimatorConditionMode.If } };
		attacking.transitions = new[] { new AnimatorTransition { destinationState = idle, hasExitTime = true } };
		RuntimeAnimatorController controller = Asset<RuntimeAnimatorController>("Enemy");
		controller.states = new[] { idle, attacking };
		return controller;
	}

	static GameObject Hero(string name, int index, GameObject fireBall)
	{
		// Heroes stand in a row at x = -2, -3, -4, one unit forward at z = 1.
		GameObject go = Obj(name, null, -2 - index, 0, 1);
		Fighter fighter = index == 0 ? go.AddComponent<JennieWarrior>() : index == 1 ? go.AddComponent<CleopatraWarrior>() : (Fighter)go.AddComponent<NickWarrior>();
		fighter.AI_CharacterName = name;
		fighter.fieryBall = fireBall;
		// Heroes 0, 1 and 2 start with damage 5, 10 and 15, and their upgrade prices are 25, 100
		// and 225.
		fighter.damageStart = 5 * (index + 1);
		fighter.upgradePrice = 25 * (index + 1) * (index + 1);
		fighter.characterObj = Obj("Model", go.transform);
		Add<Animator>("Animator", fighter.characterObj.transform).gameObject.AddComponent<AIAnimator>();
		fighter.deadStatueObj = Obj("Statue", go.transform);
		// The dead-hero statue starts hidden.
		fighter.deadStatueObj.SetActive(false);
		return Wire(fighter).gameObject;
	}

	// A skill icon in the skill bar: bar / slot / icon. The icon holds its video run's animator, three
	// levels above the run's mask, and the run's countdown text.
	static T Skill<T>(Transform bar, int index) where T : PlayerSkills
	{
		Transform slot = Obj("Slot" + index, bar).transform;
		Button icon = Btn("Skill" + index, slot, () => SkillsManager.Instance.BringDowngradeTimeMenuBtn(index));
		T skill = icon.gameObject.AddComponent<T>();
		skill.Skill_name = skillNames[index - 1];
		// Worked values: slot 1 has a 60 cooldown, a price of 50 and damage 1; slot 6 has 360, 300
		// and 6. Every skill lasts 10.
		skill.coolDownTimeStart = 60 * index;
		skill.durationTimeStart = 10;
		skill.skillUpgradePriceStart = 50 * index;
		skill.skillDamageStart = index;
		Transform overlay = Obj("Overlay", Obj("Content", Anim("VideoRun", icon.transform).transform).transform).transform;
		skill.maskIconVideoAdRunning = Add<Image>("maskIconVideoAdRunning", overlay);
		Label("counterTxt", overlay);
		// Type patterns add the tornado object only to AutoTapDamage and the ice object only to
		// RichMobsTap, both under the slot.
		if (skill is AutoTapDamage tornado) tornado.tornadoObj = Obj("Tornado", slot);
		if (skill is RichMobsTap ice) ice.iceObj = Obj("Ice", slot);
		Wire(skill);
		return skill;
	}

	static GameObject[] Backgrounds(string name)
	{
		return Enumerable.Range(0, 2).Select(i => Prefab(name + i)).ToArray();
	}

	static GameObject[] Items(string name)
	{
		// Seven prefabs per item category, matching the seven colours, outfits and auras set up in
		// BuildShop.
		return Enumerable.Range(0, 7).Select(i => Prefab(name + i)).ToArray();
	}

	static GameObject HeroPanel()
	{
		return Prefab("HeroPanel", go =>
		{
			HeroUpgradesUI ui = go.AddComponent<HeroUpgradesUI>();
			ui.heroUIObj = Prefab("HeroRow", row =>
			{
				HeroUISingleObj single = row.AddComponent<HeroUISingleObj>();
				// Each hero row gets nine small and nine big skill images.
				single.heroSkills = Enumerable.Range(0, 9).Select(i => Add<Image>("Skill" + i, row.transform)).ToArray();
				single.heroBigSkills = Enumerable.Range(0, 9).Select(i => Add<Image>("BigSkill" + i, row.transform)).ToArray();
				// The bar sits in the row's info block, which a dead hero's row moves.
				single.progressBarObj = Obj("progressBarObj", Obj("Frame", Obj("Bar", Obj("Info", row.transform).transform).transform).transform);
				Wire(single);
			});
			ui.heroProfile = heroNames.Select(n => Asset<Sprite>(n)).ToArray();
			ui.startOnBar = new[] { Asset<Sprite>("Star") };
			Wire(ui);
			// The skill card is a popup with Close and Open buttons. Its card object sits under
			// CardSlot, which becomes the card's parentObj.
			BrintToFrontUI card = Popup<BrintToFrontUI>(Obj("SkillCard", go.transform), "Close", "Open");
			card.parentObj = Obj("CardSlot", card.transform).transform;
			card.objToMoveChangeParent = Obj("Card", card.parentObj);
		});
	}

	static GameObject PlayerPanel()
	{
		return Prefab("PlayerPanel", go => Wire(go.AddComponent<PlayerUpgradesUI>()));
	}

	static GameObject ShopPanel()
	{
		return Prefab("ShopPanel", go =>
		{
			CustomizationUpgradesUI ui = go.AddComponent<CustomizationUpgradesUI>();
			ui.customizationItemContainerUIObj = Prefab("ShopCard", card => Wire(card.AddComponent<CustomUISingle>()));
			ui.weaponObj = Sprites("Weapon");
			ui.orbsObj = Sprites("Orb");
			ui.hatObj = Sprites("Hat");
			ui.clickTouchObj = Sprites("Touch");
			ui.outfitObj = Sprites("Outfit");
			ui.auraObj = Sprites("Aura");
			// The six arrays each have length 7, matching the seven sprites per category, and
			// their entries start out null.
			ui.tempHeroUISingleObjWeaponComp = new CustomUISingle[7];
			ui.tempHeroUISingleObjOrbComp = new CustomUISingle[7];
			ui.tempHeroUISingleObjHatComp = new CustomUISingle[7];
			ui.tempHeroUISingleObjclickTouchComp = new CustomUISingle[7];
			ui.tempHeroUISingleObjOutfitComp = new CustomUISingle[7];
			ui.tempHeroUISingleObjAuraComp = new CustomUISingle[7];
			Wire(ui);
		});
	}

	static Sprite[] Sprites(string name)
	{
		return Enumerable.Range(0, 7).Select(i => Asset<Sprite>(name + i)).ToArray();
	}

	static GameObject VideoPanel()
	{
		return Prefab("VideoPanel", go => Wire(go.AddComponent<VideoAdUI>()));
	}
}
