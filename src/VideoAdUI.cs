using UnityEngine;
using PRINOFEN;
using UnityEngine.UI;
public class VideoAdUI : Singleton<VideoAdUI>
{
    public Text mainSponsorPriceTxt, mainPlusOtherSponsorPriceTxt, otherSponsorPriceTxt;
    public Button mainSponsorButton, mainAndOtherButton, otherSponsorButton;

    /// <summary>
    /// The labels and listeners are set on each enable; the listeners of an earlier enable are
    /// removed first, so one click shows one ad.
    /// </summary>
    void OnEnable()
    {
        mainSponsorPriceTxt.text = AdManager.Instance.CalculateReward().ToString() + " Gold";
        mainPlusOtherSponsorPriceTxt.text = "5 Gems";
        otherSponsorPriceTxt.text = "Use Skill";

        // Ad codes: 1 gives the gold reward, 2 gives gems, 3 gives a skill, matching the labels
        // above.
        UnityEngine.Events.UnityAction showMainAd = () => { ShowVideoAdFunc(1); };
        UnityEngine.Events.UnityAction showMainAndOtherAd = () => { ShowVideoAdFunc(2); };
        UnityEngine.Events.UnityAction showOtherAd = () => { ShowVideoAdFunc(3); };


        mainSponsorButton.onClick.RemoveAllListeners();
        mainAndOtherButton.onClick.RemoveAllListeners();
        otherSponsorButton.onClick.RemoveAllListeners();
        mainSponsorButton.onClick.AddListener(showMainAd);
        mainAndOtherButton.onClick.AddListener(showMainAndOtherAd);
        otherSponsorButton.onClick.AddListener(showOtherAd);
    }

    void ShowVideoAdFunc(int adType)
    {
        AdManager.Instance.ShowAd(adType);
    }
}
