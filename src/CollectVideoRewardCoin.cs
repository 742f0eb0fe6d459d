/*
 * Rises toward half the camera position for 0.5 s, then eases toward the money canvas while taking
 * on the canvas's rotation and the scale of the canvas's second child. It credits coins the same
 * way the base class does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin reward from a video, whose value comes from AdManager.CalculateReward rather than the enemy
/// level.
/// </summary>
public class CollectVideoRewardCoin : CollectCoin
{
	public override IEnumerator MoveCollectCoinTomoney ()
	{
		GetComponent<Rigidbody> ().useGravity = false;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		GetComponent<Collider> ().enabled = false;
		this.StartCoroutine ("SetFinalTarget");
		while (!this.isFinalTarget) {
			yield return null;
			// The rate is the frame time as a fraction of the maximum time step, doubled. A frame
			// a quarter of that maximum long moves half the remaining distance.
			transform.position = Vector3.Lerp (transform.position, Vector3.zero + Camera.main.transform.position / 2, Time.deltaTime / Time.maximumDeltaTime * 2f);
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Inverse (Camera.main.transform.rotation), Time.deltaTime);
		}
		while (true) {
			transform.position = Vector3.Lerp (transform.position, moneyCanvasInstance.transform.position, Time.deltaTime * 2);
			transform.localRotation = Quaternion.Lerp (transform.localRotation, moneyCanvasInstance.transform.rotation, Time.deltaTime * 2f);
			// GetChild(1) requires the money canvas to have at least two children.
			transform.localScale = Vector3.Lerp (transform.localScale, moneyCanvasInstance.transform.GetChild (1).transform.localScale, Time.deltaTime * 2f);
			yield return null;
		}
	}

	protected override void PrepareUpdateMoney ()
	{
		this.tempRandCoins = AdManager.Instance.CalculateReward ();
	}

	protected override void UpdateMoney ()
	{
		this.moneyInstance.UpdateCoins (this.tempRandCoins);
	}




}
