/*
 * Rating prompt popup. The left button defers the rating, and the right button saves state, marks
 * the rating as done and opens a fixed link after one second. Both buttons dismiss the popup
 * through PrepareToDestroyTV.
 */
using System.Collections;
using UnityEngine;

public class RateGame : UIPopup
{
	private void OnEnable()
	{
		ButtonSetupWatchVideo(leftBtn, rightBtn);
	}

	private void ButtonSetupWatchVideo(UnityEngine.UI.Button button1, UnityEngine.UI.Button button2)
	{
		button1.onClick.AddListener(delegate
		{
			RateLater();
		});
		button2.onClick.AddListener(delegate
		{
			HandleRateBtn();
		});
	}

	private void HandleRateBtn()
	{
		StartCoroutine(PlayerRateGame());
	}

	/// <summary>
	/// Shows the animation, waits 2 s, then never ends on its own. With the default maximum of a
	/// third of a second, a 60 fps frame gives a rotation factor of about 0.05.
	/// </summary>
	public override IEnumerator MoveTVToTarget()
	{
		animo.Value = true;
		yield return new WaitForSeconds(2f);
		while (true)
		{
			if (!isPress)
			{
				transform.position = Vector3.Lerp(transform.position, tvTargetInstance.transform.position, Time.deltaTime * 7f);
				transform.rotation = Quaternion.Lerp(transform.rotation, tvTargetInstance.transform.rotation, Time.deltaTime / Time.maximumDeltaTime);
			}
			else
			{
				// Once isPress is set, the popup drifts toward a point 5 units above the TV target
				// and its rotation is left as it is.
				transform.position = Vector3.Lerp(transform.position, tvTargetInstance.transform.position + new Vector3(0f, 5f, 0f), Time.deltaTime * 2f);
			}
			yield return null;
		}
	}

	private IEnumerator PlayerRateGame()
	{
		soundManagerInstance.uiConfirmPlaySound.Play();
		StartCoroutine(PrepareToDestroyTV());
		GlobalVars.Instance.SaveApplicationState();
		yield return new WaitForSeconds(1f);
		// 2 is written both in memory and in the "Rate" pref, the same value a second deferral
		// stores.
		gameManagerInstance.rateGameVal = 2;
		PlayerPrefs.SetInt("Rate", 2);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.FenleRen.TappingWizardBlades");
	}

	private void RateLater()
	{
		// 0 means not yet deferred: the first deferral stores 1, and any other value becomes 2.
		if (gameManagerInstance.rateGameVal == 0)
		{
			gameManagerInstance.rateGameVal = 1;
			PlayerPrefs.SetInt("Rate", gameManagerInstance.rateGameVal);
		}
		else
		{
			gameManagerInstance.rateGameVal = 2;
			PlayerPrefs.SetInt("Rate", gameManagerInstance.rateGameVal);
		}
		soundManagerInstance.uiNegativeapSound.Play();
		StartCoroutine(PrepareToDestroyTV());
	}
}
