/*
 * Drives the game scene's popups and rewarded videos from outside: each test calls Play, then
 * presses UI paths, clicks objects or sends keys, advances time with Engine.Step or Engine.Run,
 * and checks coins, gems, PlayerPrefs and animator flags. AdStandIn.Loaded is a static flag shared
 * across tests, so every test that sets it true clears it in a finally block. OpenChestTV forces
 * the ad flag and enemy level only for the chest call and puts both back itself.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The popups and the rewarded videos, through the scene as the example builds it.
public class PopupTests : GameSceneTest
{
	/// <summary>
	/// Prefix joined with a panel clone's name and a child path for Press and GameObject.Find.
	/// </summary>
	const string Panels = "CameraRig/Main Camera/Panels/";

	// The fairy's chest, opened past level 10 with an ad loaded, drops the video TV; then the level
	// and the ads are as they were.
	static GameObject OpenChestTV()
	{
		bool loaded = AdStandIn.Loaded;
		int level = Enemy.Instance.enemyLevel;
		AdStandIn.Loaded = true;
		Enemy.Instance.enemyLevel = 11;
		OpenChest chest = Object.FindObjectOfType<OpenChest>();
		// Cleared so a second call within one test, as in the offer test, can open the same chest
		// again.
		chest.isOpen = false;
		chest.OpenChestFunc();
		// Restored right after the call and before the frame step, so only the opening sees the
		// forced values.
		AdStandIn.Loaded = loaded;
		Enemy.Instance.enemyLevel = level;
		// One frame lets the dropped TV exist before it is looked up.
		Engine.Step(0.02f);
		return Object.FindObjectOfType<WatchVideoTV>().gameObject;
	}

	[Fact]
	public void TheVideoPanelPaysEachRewardKind()
	{
		AdStandIn.Loaded = true;
		// The finally leaves the flag false for later tests even when an assert fails.
		try
		{
			Play();
			// Counted before the three presses; the last assert expects exactly three more shows.
			int shown = AdStandIn.Shown;
			Money.Instance.BringUpgradesMenu(3);
			Engine.Step(0.02f);
			Assert.Equal("30 Gold", Show("mainSponsorPriceTxt"));
			// Hidden and shown again, the panel shows one video a click.
			GameObject panel = GameObject.Find(Panels + "VideoPanel(Clone)");
			panel.SetActive(false);
			panel.SetActive(true);
			Press(Panels + "VideoPanel(Clone)/mainSponsorButton");
			Engine.Run(15);
			Assert.Equal(30, Money.Instance.coins);

			Money.Instance.BringUpgradesMenu(3);
			Engine.Step(0.02f);
			Press(Panels + "VideoPanel(Clone)/mainAndOtherButton");
			Engine.Run(15);
			Assert.Equal(255, Money.Instance.gems);

			Money.Instance.BringUpgradesMenu(3);
			Engine.Step(0.02f);
			Press(Panels + "VideoPanel(Clone)/otherSponsorButton");
			Engine.Run(1);
			// The countdown shows on the running skill's own icon.
			PlayerSkills skill = Object.FindObjectsOfType<PlayerSkills>().Single(s => s.isVideoSkillRunning);
			Assert.EndsWith(" Sec", skill.transform.Find("VideoRun/Content/Overlay/counterTxt").GetComponent<UnityEngine.UI.Text>().text);
			Assert.Equal(shown + 3, AdStandIn.Shown);
		}
		finally { AdStandIn.Loaded = false; }
	}

	[Fact]
	public void WithNoAdTheTVDropsAGemAndTheVideosPayNothing()
	{
		// The ad flag stays false here, so the TV's click drops a gem and the video press pays no
		// coins.
		Play();
		GameObject tv = OpenChestTV();
		Engine.Click(tv);
		Assert.Single(Object.FindObjectsOfType<CollectGem>());
		Money.Instance.BringUpgradesMenu(3);
		Engine.Step(0.02f);
		Press(Panels + "VideoPanel(Clone)/mainSponsorButton");
		Engine.Run(15);
		Assert.Equal(0, Money.Instance.coins);
		Assert.Empty(Object.FindObjectsOfType<CollectVideoRewardCoin>());
		// A destroyed GameObject converts to false, so this checks that the TV is gone.
		Assert.False(tv);
	}

	[Fact]
	public void TheTVOffersAVideoThatPaysOnWatch()
	{
		AdStandIn.Loaded = true;
		try
		{
			Play();
			Animator offer = GameObject.Find("Canvas/HUD/VideoOfferPanel").GetComponent<Animator>();
			// Either answer lowers the offer, and the next TV raises it again.
			Engine.Click(OpenChestTV());
			Engine.Run(1);
			Assert.True(offer.GetBool("Showed"));
			// The press lowers the flag at once, with no frame step in between.
			Press("Canvas/HUD/VideoOfferPanel/Dont");
			Assert.False(offer.GetBool("Showed"));
			Engine.Run(3);
			GameObject tv = OpenChestTV();
			Engine.Click(tv);
			Engine.Run(1);
			Assert.True(offer.GetBool("Showed"));
			Assert.Equal("30", Show("rewardValueTxt"));
			// By now the clicked TV has moved to within half a unit of TVTarget.
			Assert.True(Vector3.Distance(tv.transform.position, TVTarget.Instance.transform.position) < 0.5f);
			Press("Canvas/HUD/VideoOfferPanel/Watch");
			Assert.False(offer.GetBool("Showed"));
			Engine.Run(15);
			Assert.False(tv);
			Assert.Equal(30, Money.Instance.coins);
		}
		finally { AdStandIn.Loaded = false; }
	}

	[Fact]
	public void TheQuitPopupStaysOrSavesAndQuits()
	{
		Play();
		// Key holds Escape for one frame; the tenth of a second lets the popup appear before its
		// buttons are pressed.
		Key(KeyCode.Escape);
		Engine.Run(0.1f);
		Press("QuitPopup(Clone)/Stay");
		Engine.Run(3);
		Assert.Null(GameObject.Find("QuitPopup(Clone)"));
		Key(KeyCode.Escape);
		Engine.Run(0.1f);
		Press("QuitPopup(Clone)/Exit");
		// Exit stores quitTime at once but asks to quit only after a delay, so the flag turns true
		// only after Run(1.1f).
		Assert.NotEqual("", PlayerPrefs.GetString("quitTime"));
		Assert.False(Engine.QuitRequested);
		Engine.Run(1.1f);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void TheRatePopupAsksLaterThenRates()
	{
		Play();
		Press("Canvas/HUD/RateButton");
		Engine.Run(0.1f);
		Press("RatePopup(Clone)/Later");
		// Later stores 1; Rate stores 2 after a delay, and after that the button opens no popup.
		Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
		Engine.Run(3);
		Press("Canvas/HUD/RateButton");
		Engine.Run(0.1f);
		Press("RatePopup(Clone)/Rate");
		Engine.Run(1.1f);
		Assert.Equal(2, PlayerPrefs.GetInt("Rate"));
		Engine.Run(1);
		Assert.Null(GameObject.Find("RatePopup(Clone)"));
		Press("Canvas/HUD/RateButton");
		Assert.Null(GameObject.Find("RatePopup(Clone)"));
	}

	[Fact]
	public void TheHeroSkillCardComesToTheFrontAndGoesBack()
	{
		Play();
		Money.Instance.BringUpgradesMenu(0);
		Engine.Step(0.02f);
		GameObject card = GameObject.Find("Card");
		Press(Panels + "HeroPanel(Clone)/SkillCard/Open");
		// Open moves the card under TVTarget; Close returns it to the slot named CardSlot.
		Assert.Same(TVTarget.Instance.transform, card.transform.parent);
		Engine.Run(3);
		Press(Panels + "HeroPanel(Clone)/SkillCard/Close");
		Engine.Run(1);
		Assert.Equal("CardSlot", card.transform.parent.name);
	}
}
