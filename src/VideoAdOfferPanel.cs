/*
 * Offers the player a video ad through two buttons. Watching plays a confirm sound and shows ad
 * type 1 through AdManager after 0.85 s, while declining plays a negative sound. Both choices flag
 * WatchVideoTV as watching and destroy it 2 s later.
 */
using UnityEngine;
using System.Collections;
using PRINOFEN;
using UnityEngine.UI;

public class VideoAdOfferPanel : Singleton<VideoAdOfferPanel>
{
    public Text rewardValueTxt;
    public Button watchBtn, dontWatchBtn;

    SoundManager soundManagerInstance;
    /// <summary>
    /// Listeners are set on every enable; those of an earlier enable are removed first, so one
    /// click runs the handler once.
    /// </summary>
    void OnEnable()
    {
        soundManagerInstance = SoundManager.Instance;

        ButtonSetupWatchVideo(watchBtn, dontWatchBtn);
    }

    void ButtonSetupWatchVideo(Button button1, Button button2)
    {
        button1.onClick.RemoveListener(HandleWatchVideoBtn);
        button2.onClick.RemoveListener(DontWatchVideoAd);
        button1.onClick.AddListener(HandleWatchVideoBtn);
        button2.onClick.AddListener(DontWatchVideoAd);
    }
    void HandleWatchVideoBtn()
    {
        // Stopped and restarted by name, so a second tap within 0.85 s leaves only one pending ad
        // call.
        StopCoroutine("WatchVideoAd");
        StartCoroutine("WatchVideoAd");
    }

    IEnumerator WatchVideoAd()
    {
        soundManagerInstance.uiConfirmPlaySound.Play();
        StartCoroutine(PrepareToDestroyTV());

        yield return new WaitForSeconds(0.85f);

        AdManager.Instance.ShowAd(1);
    }

    void DontWatchVideoAd()
    {
        soundManagerInstance.uiNegativeapSound.Play();
        StartCoroutine(PrepareToDestroyTV());
    }

    IEnumerator PrepareToDestroyTV()
    {
        // The flag is set at once, before the 2 s wait that ends in DestroyTV.
        WatchVideoTV.Instance.isWatchingAd = true;
        yield return new WaitForSeconds(2.0f);
        WatchVideoTV.Instance.DestroyTV();
    }
}
