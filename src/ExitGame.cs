/*
 * Exit confirmation popup. The left button plays the negative sound and dismisses the popup
 * through PrepareToDestroyTV. The right button also saves application state and waits one second
 * before quitting.
 */
using System.Collections;
using UnityEngine;

public class ExitGame : UIPopup
{
	private void OnEnable()
	{
		ButtonSetupWatchVideo(leftBtn, rightBtn);
	}

	private void ButtonSetupWatchVideo(UnityEngine.UI.Button button1, UnityEngine.UI.Button button2)
	{
		button1.onClick.AddListener(delegate
		{
			PlayerDontExit();
		});
		button2.onClick.AddListener(delegate
		{
			HandleExitBtn();
		});
	}

	private void HandleExitBtn()
	{
		StartCoroutine(PlayerExitGameplay());
	}

	private IEnumerator PlayerExitGameplay()
	{
		soundManagerInstance.uiConfirmPlaySound.Play();
		StartCoroutine(PrepareToDestroyTV());
		GlobalVars.Instance.SaveApplicationState();
		yield return new WaitForSeconds(1f);
		Application.Quit();
	}

	private void PlayerDontExit()
	{
		soundManagerInstance.uiNegativeapSound.Play();
		StartCoroutine(PrepareToDestroyTV());
	}
}
