/*
 * Drives the player upgrade panel: one button for the player level, six for skills and one for
 * prestige, each wired in Start to a call on Upgrades or PrestigeManager. While enabled, the panel
 * listens to Money.OnUpdateCoins. On each update it recolours every button by whether the coins
 * cover its price, while the prestige button is keyed to player level instead. Start caches the
 * Upgrades, Money and PrestigeManager singletons and initialises Upgrades. It then paints the
 * buttons and skill icons once before adding listeners.
 */
using UnityEngine;
using PRINOFEN;
using UnityEngine.UI;


public class PlayerUpgradesUI : Singleton<PlayerUpgradesUI> {

	public GameObject playerProgressbarObj;
	public GameObject TunderStrikeProgressbarObj;
	public GameObject CriticalTapProgressbarObj;
	public GameObject IncreaseTapProgressbarObj;
	public GameObject TornadoProgressbarObj;
	public GameObject RichMobsProgressbarObj;
	public GameObject CoinMultiplierProgressbarObj;
	public Image TunderStrikeImg;
	public Image CriticalTapImg;
	public Image IncreaseTapImg;
	public Image TornadoImg;
	public Image RichMobsImg;
	public Image CoinMultiplierImg;
	public Text PlayerName;
	public Text TunderStrikeName;
	public Text CriticalTapName;
	public Text IncreaseTapName;
	public Text TornadoName;
	public Text RichMobsName;
	public Text CoinMultiplierName;

	public Text PlayerLevelTxt;
	public Text PlayerDPTTxt;
	public Text PlayerNextDamageTxt;
	public Text PlayerPriceTxt;
	public Text TunderStrike_LevelTxt;
	public Text TunderStrike_DPSTxt;
	public Text TunderStrike_NextDamageTxt;
	public Text TunderStrike_PriceTxt;
	public Text TunderStrike_PrestigeTxt;
	public Text CriticalTap_LevelTxt;
	public Text CriticalTap_DPSTxt;
	public Text CriticalTap_NextDamageTxt;
	public Text CriticalTap_PriceTxt;
	public Text CriticalTap_PrestigeTxt;
	public Text IncreaseTap_LevelTxt;
	public Text IncreaseTap_DPSTxt;
	public Text IncreaseTap_NextDamageTxt;
	public Text IncreaseTap_PriceTxt;
	public Text IncreaseTap_PrestigeTxt;
	public Text Tornado_LevelTxt;
	public Text Tornado_DPSTxt;
	public Text Tornado_NextDamageTxt;
	public Text Tornado_PriceTxt;
	public Text Tornado_PrestigeTxt;
	public Text RichMobs_LevelTxt;
	public Text RichMobs_DPSTxt;
	public Text RichMobs_NextDamageTxt;
	public Text RichMobs_PriceTxt;
	public Text RichMobs_PrestigeTxt;
	public Text CoinMultiplier_LevelTxt;
	public Text CoinMultiplier_DPSTxt;
	public Text CoinMultiplier_NextDamageTxt;
	public Text CoinMultiplier_PriceTxt;
	public Text CoinMultiplier_PrestigeTxt;
	public Text prestigeInfoTxt;
	public Text prestigeLevelTxt;
	public Text relicsToGetTxt;

	public Button PlayerUpgradeButton;
	public Button TunderStrikeUpgradeButton;
	public Button CriticalTapUpgradeButton;
	public Button IncreaseTapUpgradeButton;
	public Button TornadoUpgradeButton;
	public Button RichMobsUpgradeButton;
	public Button CoinMultiplierUpgradeButton;
	public Button prestigeButton;

	/// <summary>
	/// Set in the Inspector; besides marking affordable and unaffordable buttons, SetIcon reuses
	/// them for unlocked and locked skill icons.
	/// </summary>
	public Color canBuyColor;
	public Color canNotBuyColor;

	/// <summary>
	/// Cached singletons read by CheckUpgradesFunc on each coin event.
	/// </summary>
	private Upgrades upgradesInstance;
	private Money moneyInstance;
	private PrestigeManager prestigeManagerInstance;

	/// <summary>
	/// An icon is lit once its skill reaches level 1 and dimmed at level 0. Within this class this
	/// runs only from Start, so later upgrades don't recolour icons here.
	/// </summary>
	private void SetIcon()
	{
		//Set Icons Colors
		if(upgradesInstance.hammerStrikeInstance.skillLevel >= 1)
			TunderStrikeImg.color = canBuyColor;
		else
			TunderStrikeImg.color =canNotBuyColor;


		if(upgradesInstance.criticalChanceInstance.skillLevel >= 1)
			CriticalTapImg.color = canBuyColor;
		else
			CriticalTapImg.color = canNotBuyColor;


		if(upgradesInstance.incleaseTapDamageInstance.skillLevel >= 1)
			IncreaseTapImg.color = canBuyColor;
		else
			IncreaseTapImg.color = canNotBuyColor;


		if(upgradesInstance.autoTapDamageTornadoInstance.skillLevel >= 1)
			TornadoImg.color = canBuyColor;
		else
			TornadoImg.color = canNotBuyColor;

		if(upgradesInstance.richMobsTapInstance.skillLevel >= 1)
			RichMobsImg.color = canBuyColor;
		else
			RichMobsImg.color = canNotBuyColor;

		if(upgradesInstance.cointsCount_X_timesInstance.skillLevel >= 1)
			CoinMultiplierImg.color = canBuyColor;
		else
			CoinMultiplierImg.color = canNotBuyColor;

	}

	void OnEnable()
	{
		// The subscription lasts only while the panel is enabled; a hidden panel stops recolouring
		// buttons.
		Money.OnUpdateCoins += CheckUpgradesFunc;

		// OnEnable can run before Start, and coins can change in between, so the managers that the
		// handler and the text read are fetched here too.
		if(prestigeManagerInstance==null)
		{
			// The prestige manager is kept once cached, while Upgrades and Money are fetched again
			// on every enable.
			prestigeManagerInstance = PrestigeManager.Instance;
		}
		upgradesInstance = Upgrades.Instance;
		moneyInstance = Money.Instance;
		// Within this class the prestige count text is written only here, on each enable.
		prestigeLevelTxt.text = prestigeManagerInstance.prestige.ToString();
	}
	void OnDisable()
	{
		// Money.OnUpdateCoins is static, so without this removal it would keep calling into this
		// object after it is disabled or destroyed.
		Money.OnUpdateCoins -= CheckUpgradesFunc;
	}

	/// <summary>
	/// Compares with &gt;=, so 100 coins against a price of 100 counts as affordable. The prestige
	/// button ignores coins and takes canBuyColor from player level 300, so level 299 stays dimmed.
	/// This runs from Start and on each coin update.
	/// </summary>
	void CheckUpgradesFunc()
	{
		//Player Upgrade
		if(moneyInstance.coins >= upgradesInstance.levelUpPrice)
			PlayerUpgradeButton.image.color = canBuyColor;
		else
			PlayerUpgradeButton.image.color = canNotBuyColor;


		//Tunder Slike
		if(moneyInstance.coins >= upgradesInstance.hammerStrikeInstance.skillUpgradePrice)
			TunderStrikeUpgradeButton.image.color = canBuyColor;
		else
			TunderStrikeUpgradeButton.image.color = canNotBuyColor;


		//Critical Tap
		if(moneyInstance.coins >= upgradesInstance.criticalChanceInstance.skillUpgradePrice)
			CriticalTapUpgradeButton.image.color = canBuyColor;
		else
			CriticalTapUpgradeButton.image.color = canNotBuyColor;


		//Increase Tap
		if(moneyInstance.coins >= upgradesInstance.incleaseTapDamageInstance.skillUpgradePrice)
			IncreaseTapUpgradeButton.image.color = canBuyColor;
		else
			IncreaseTapUpgradeButton.image.color = canNotBuyColor;


		//Tornado
		if(moneyInstance.coins >= upgradesInstance.autoTapDamageTornadoInstance.skillUpgradePrice)
			TornadoUpgradeButton.image.color = canBuyColor;
		else
			TornadoUpgradeButton.image.color = canNotBuyColor;


		//Rich Mobs
		if(moneyInstance.coins >= upgradesInstance.richMobsTapInstance.skillUpgradePrice)
			RichMobsUpgradeButton.image.color = canBuyColor;
		else
			RichMobsUpgradeButton.image.color = canNotBuyColor;

		//Coin Multiplier
		if(moneyInstance.coins >= upgradesInstance.cointsCount_X_timesInstance.skillUpgradePrice)
			CoinMultiplierUpgradeButton.image.color = canBuyColor;
		else
			CoinMultiplierUpgradeButton.image.color = canNotBuyColor;

		//Prestig button
		if(upgradesInstance.playerRealLevel >= 300)
			prestigeButton.image.color = canBuyColor;
		else
			prestigeButton.image.color = canNotBuyColor;
	}

	void Start () 
	{
		upgradesInstance = Upgrades.Instance;
		moneyInstance = Money.Instance;
		prestigeManagerInstance = PrestigeManager.Instance;

		// Upgrades.Start is called directly so its prices and levels are set before
		// CheckUpgradesFunc and SetIcon read them, since Unity doesn't fix which object's Start
		// runs first.
		upgradesInstance.Start();
		CheckUpgradesFunc();
		SetIcon();

		//Add Listeners
		UnityEngine.Events.UnityAction playerUpgradeListener = new UnityEngine.Events.UnityAction(() => {
			PlayerUpgradeMethod ();
		});
		UnityEngine.Events.UnityAction TunderStrikeListener = new UnityEngine.Events.UnityAction(() => {
			PlayerSkill_TunderStrike_UpgradeMethod ();
		});
		UnityEngine.Events.UnityAction CriticalTapListener = new UnityEngine.Events.UnityAction(() => {
			PlayerSkill_CriticalTap_UpgradeMethod ();
		});
		UnityEngine.Events.UnityAction IncreaseTapListener = new UnityEngine.Events.UnityAction(() => {
			PlayerSkill_IncreaseTap_UpgradeMethod ();
		});
		UnityEngine.Events.UnityAction TornadoListener = new UnityEngine.Events.UnityAction(() => {
			PlayerSkill_Tornado_UpgradeMethod ();
		});
		UnityEngine.Events.UnityAction RichMobsListener = new UnityEngine.Events.UnityAction(() => {
			PlayerSkill_RichMobs_UpgradeMethod ();
		});
		UnityEngine.Events.UnityAction CoinMultiplierListener = new UnityEngine.Events.UnityAction(() => {
			PlayerSkill_CoinMultiplier_UpgradeMethod ();
		});
		UnityEngine.Events.UnityAction PrestigeListener = new UnityEngine.Events.UnityAction(() => {
			PlayerPrestige_UpgradeMethod ();
		});

		PlayerUpgradeButton.onClick.AddListener (playerUpgradeListener);
		TunderStrikeUpgradeButton.onClick.AddListener (TunderStrikeListener);
		CriticalTapUpgradeButton.onClick.AddListener (CriticalTapListener);
		IncreaseTapUpgradeButton.onClick.AddListener (IncreaseTapListener);
		TornadoUpgradeButton.onClick.AddListener (TornadoListener);
		RichMobsUpgradeButton.onClick.AddListener (RichMobsListener);
		CoinMultiplierUpgradeButton.onClick.AddListener (CoinMultiplierListener);
		prestigeButton.onClick.AddListener (PrestigeListener);
	}

	//Upgrade Player Methods
	void PlayerUpgradeMethod()
	{
		// These handlers only change state. Button colours follow when Money.OnUpdateCoins next
		// fires and CheckUpgradesFunc runs.
		upgradesInstance.UpgradePlayerLevel ();
	}
	void PlayerSkill_TunderStrike_UpgradeMethod()
	{
		upgradesInstance.hammerStrikeInstance.UpgradeLevel();
	}
	void PlayerSkill_CriticalTap_UpgradeMethod()
	{
		upgradesInstance.criticalChanceInstance.UpgradeLevel();
	}
	void PlayerSkill_IncreaseTap_UpgradeMethod()
	{
		upgradesInstance.incleaseTapDamageInstance.UpgradeLevel();
	}
	void PlayerSkill_Tornado_UpgradeMethod()
	{
		upgradesInstance.autoTapDamageTornadoInstance.UpgradeLevel();
	}
	void PlayerSkill_RichMobs_UpgradeMethod()
	{
		upgradesInstance.richMobsTapInstance.UpgradeLevel();
	}
	void PlayerSkill_CoinMultiplier_UpgradeMethod()
	{
		upgradesInstance.cointsCount_X_timesInstance.UpgradeLevel();
	}
	void PlayerPrestige_UpgradeMethod()
	{
		// Uses the manager cached in Start or OnEnable.
		prestigeManagerInstance.UpdatePrestige();
	}
}
