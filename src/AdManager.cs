/*
 * Manages rewarded video ads. Start sets up three ad networks, and ShowAd stores a reward kind and
 * starts ShowRewardVideo, which plays a video from the first network that has one ready. Once a
 * video is shown, TurnOff_RewardWindow opens the reward window, calls GiveReward with the stored
 * kind and closes the window two seconds later. For AdColony this runs from the OnVideoFinished
 * callback; for the other two networks it runs right after the show call. CalculateReward is also
 * called by the coin and TV classes to size coin rewards by enemy level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdManager : PRINOFEN.Singleton<AdManager>
{
	[SerializeField]
	string gameID ="YOUR_UNITY_ADS_GAME_ID";
	string adColonyZoneID = "YOUR_ADCOLONY_ZONE_ID";
	public Text[] rewardValueTxt;
	public GameObject rewardWindow;
	public GameObject gemsReward;
	public GameObject coinReward;
	int rewardValue;
	int rewardKind;


	void Start ()
	{
		
		HeyzapAds.start ("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		Advertisement.Initialize (gameID, false);
		HZIncentivizedAd.fetch ();
		// The callback is set before Configure so that a finished AdColony video goes to
		// OnVideoFinished.
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.Configure ("version:25.0,store:google", "YOUR_ADCOLONY_APP_ID", adColonyZoneID);
	}

 	void OnVideoFinished (bool ad_was_shown)
	{
		if (!ad_was_shown)
			return;
		// Stopping and then starting by name restarts the two-second window timer instead of
		// running two copies at once.
		StopCoroutine ("TurnOff_RewardWindow");
		StartCoroutine ("TurnOff_RewardWindow");
	}

	public void ShowAd (int kind)
	{
		// Stored here because GiveReward runs later, after the video, and reads it then.
		this.rewardKind = kind;
		StartCoroutine (ShowRewardVideo ());
	}

	public int CalculateReward ()
	{
		// Uses integer division. Level 10 gives (100 + 30/4) / 5 = 107 / 5 = 21, so 630 coins.
		// Level 3 gives 11 / 5 = 2, which the floor below raises to 3, so 90 coins.
		var levelReward = ((Enemy.Instance.enemyLevel * Enemy.Instance.enemyLevel) + ((Enemy.Instance.enemyLevel * 3) / 4)) / 5;
		if (levelReward <= Enemy.Instance.enemyLevel) {
			levelReward = Enemy.Instance.enemyLevel;
		} 
		rewardValue = levelReward * 30;
		return rewardValue;
	}

	public void GiveReward ()
	{
		// Kind 1 drops a coin, 2 drops a gem, and 3 starts one of four upgrade coroutines at
		// random. Any other kind grants nothing.
		switch (rewardKind) {
		case 1:
			// Integer Random.Range excludes its max, so the x offset is -2..1 and the y offset is
			// 8..11, plus a quarter of the camera position.
			Instantiate (coinReward, Vector3.zero + new Vector3 (UnityEngine.Random.Range (-2, 2), UnityEngine.Random.Range (8, 12), 0) + Camera.main.transform.position / 4, Quaternion.identity);
			break;
		case 2:
			Instantiate (gemsReward, Vector3.zero + new Vector3 (UnityEngine.Random.Range (-2, 2), UnityEngine.Random.Range (8, 12), 0) + Camera.main.transform.position / 4, Quaternion.identity);
			break;
		case 3:
			
			var tempRand = Random.Range (0, 4);
			switch (tempRand) {
			case 0:
				Upgrades.Instance.hammerStrikeInstance.StartCoroutine ("TakeAShotVidoAdIE");
				break;
			case 1:
				Upgrades.Instance.criticalChanceInstance.StartCoroutine ("TakeAShotVidoAdIE");
				break;
			case 2:
				Upgrades.Instance.incleaseTapDamageInstance.StartCoroutine ("TakeAShotVidoAdIE");
				break;
			case 3:
				Upgrades.Instance.autoTapDamageTornadoInstance.StartCoroutine ("TakeAShotVidoAdIE");
				break;
			}
			break;
		}
	}

	IEnumerator ShowRewardVideo ()
	{
		Money.Instance.TurnOffUI ();
		Money.Instance.OpenSideMenu ();
		yield return new WaitForSeconds (0.05f);

		if (AdColony.IsVideoAvailable (adColonyZoneID)) {
			Debug.Log ("Play AdColony Video");
			AdColony.ShowVideoAd (adColonyZoneID);
		} else if (Advertisement.IsReady ()) {
			Advertisement.Show ();
			StopCoroutine ("TurnOff_RewardWindow");
			StartCoroutine ("TurnOff_RewardWindow");
		} else if (HZIncentivizedAd.isAvailable ()) {
			HZIncentivizedAd.show ();
			StopCoroutine ("TurnOff_RewardWindow");
			StartCoroutine ("TurnOff_RewardWindow");
		} else {
						// With no video ready on any network it restarts itself, so it checks
						// again after another 0.05 s and reruns the two UI calls above.
						StartCoroutine ("ShowRewardVideo");

		}

	}

	IEnumerator TurnOff_RewardWindow ()
	{
		rewardWindow.SetActive (true);
		GiveReward ();
		yield return new WaitForSeconds (2f);
		rewardWindow.SetActive (false);
	}

}
