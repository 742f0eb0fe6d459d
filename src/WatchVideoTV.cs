/*
 * A TV prop that flickers between two screen textures and destroys itself ten seconds after it
 * spawns or after its last click. A click when a Unity Ads video is ready writes CalculateReward
 * into the offer panel, moves the TV toward the TVTarget singleton and sets the panel's animation
 * flag. If no video is ready, the click drops a gem instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class TVTarget : PRINOFEN.Singleton<TVTarget>
{
	public Transform targetHeroSkillsUI;
}

public class WatchVideoTV : PRINOFEN.Singleton<WatchVideoTV>
{
	public GameObject gemObj;
	public GameObject clickFX_Obj;
	public Texture screenTexture;
	public Texture screenTexture2;
	public bool isWatchingAd;
	SmoothFollowCS SmoothFollowCom;
	Collider colliderComp;
	AnimParameterSetter animo;
	AdManager adManagerInstance;
	TVTarget tvTargetInstance;
	public MeshRenderer screenrendererComp;
	VideoAdOfferPanel videoAdOfferPanelInstance;
	SoundManager soundManagerInstance;
	// Use this for initialization
	void Start ()
	{
		transform.LookAt (Camera.main.transform);
		this.soundManagerInstance = SoundManager.Instance;
		this.videoAdOfferPanelInstance = VideoAdOfferPanel.Instance;
		this.tvTargetInstance = TVTarget.Instance;
		this.adManagerInstance = AdManager.Instance;
		animo = videoAdOfferPanelInstance.gameObject.GetComponent<AnimParameterSetter> ();
		colliderComp = GetComponent<Collider> ();
		SmoothFollowCom = GetComponent<SmoothFollowCS> ();
		StartCoroutine (PlayTVScreen ());
		StartCoroutine ("StartDestroyTV");
	}

	IEnumerator StartDestroyTV ()
	{
		yield return new WaitForSeconds (10);
		DestroyTV ();
	}

	IEnumerator PlayTVScreen ()
	{
		// Switches between the two textures every 0.2 s until the TV is destroyed.
		var screenIndex = 0;
		while (true) {
			switch (screenIndex) {
			case 0:
				this.screenrendererComp.material.SetTexture ("_MainTex", this.screenTexture);
				screenIndex = 1;
				break;
			case 1:
				this.screenrendererComp.material.SetTexture ("_MainTex", this.screenTexture2);
				screenIndex = 0;
				break;
			}
			yield return new WaitForSeconds (0.2f);
		}
	}
	 void OnMouseDown ()
	{
		// Turning off the collider makes the TV respond to only one click.
		colliderComp.enabled = false;
		Instantiate (clickFX_Obj, transform.position, Quaternion.identity);
		if (Advertisement.IsReady ()) {
			videoAdOfferPanelInstance.rewardValueTxt.text = adManagerInstance.CalculateReward ().ToString ();
			soundManagerInstance.uiForwardTapSound.Play ();
			StartCoroutine (MoveTVToTarget ());
			if (TVTarget.Exists) {
				animo.Value = true;
			}
		} else {
			Instantiate (gemObj, transform.position, Quaternion.identity);
		}
		// Restarting the timer gives the TV a fresh ten seconds from the click.
		StopCoroutine ("StartDestroyTV");
		StartCoroutine ("StartDestroyTV");
	}

	IEnumerator MoveTVToTarget ()
	{
		
		while (true) {
			// While isWatchingAd is false the TV eases onto the target; once it is true, the TV
			// rises toward a point five units above the target.
			if (!isWatchingAd) {
				transform.position = Vector3.Lerp (transform.position, tvTargetInstance.transform.position, Time.deltaTime * 7);
				// The rotation rate is frame time divided by the maximum time step, so a frame
				// that long reaches the target rotation at once.
				transform.rotation = Quaternion.Lerp (transform.rotation, tvTargetInstance.transform.rotation, Time.deltaTime / Time.maximumDeltaTime);
			} else {
				
				transform.position = Vector3.Lerp (transform.position, tvTargetInstance.transform.position + new Vector3 (0, 5, 0), Time.deltaTime * 2);
			}
			yield return null;
		}
	}

	public void DestroyTV ()
	{
		
		Destroy (gameObject);
	}
}
