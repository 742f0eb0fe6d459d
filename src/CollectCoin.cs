/*
 * A pickup that flies to the money display and credits coins. Start caches singletons and runs
 * AutoCollect, which fixes the value through PrepareUpdateMoney and starts the flight after ten
 * seconds; a click starts the flight at once. Touching a "coinTarget" trigger runs
 * CollectAndDestroy, which credits the value via UpdateMoney and destroys the object. Subclasses
 * override PrepareUpdateMoney, UpdateMoney, the flight and the collection to change the value,
 * currency and path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollectCoin : MonoBehaviour
{
	public enum ItemType
	{
		isCoin,
		isRewardCoin,
		isGem,

	} 

	public Color32 moneyTextColor = new Color (1, 1, 0, 1);
	public ItemType itemType;
	public GameObject ClickCoin_FX;
	public GameObject textInfoObj;
	[HideInInspector]
	public int tempRandCoins;
	/// <summary>
	/// SetFinalTarget sets this 0.5 s after the flight starts, which ends the flight's first phase.
	/// </summary>
	public bool isFinalTarget;
	[HideInInspector]
	public Rigidbody RigidbodyComp;
	/// <summary>
	/// Makes OnMouseDown react to only one click, and stops the value text from showing a second
	/// time.
	/// </summary>
	bool hasBeenClicked;
	GameObject tempObj;
	[HideInInspector]
	public GemTarget gemTargetInstance;
	public MoneyCanvas moneyCanvasInstance;
	public Money moneyInstance;
	SoundManager soundManagerInstance;
	Enemy enemyInstance;

	public Vector3 tempPos = new Vector3(0, 0.75f, 0);
	// Use this for initialization
	void Start ()
	{
		this.enemyInstance = Enemy.Instance;
		this.soundManagerInstance = SoundManager.Instance;
		this.moneyInstance = Money.Instance;
		this.gemTargetInstance = GemTarget.Instance;
		this.moneyCanvasInstance = MoneyCanvas.Instance;
		this.RigidbodyComp = GetComponent<Rigidbody> ();
		StartCoroutine ("AutoCollect");
	}

	/// <summary>
	/// The value is fixed here, when the coin spawns, not when it is collected.
	/// </summary>
	IEnumerator AutoCollect ()
	{
		PrepareUpdateMoney ();
		yield return new WaitForSeconds (10);
		StopCoroutine ("MoveCollectCoinTomoney");
		StartCoroutine ("MoveCollectCoinTomoney");
		yield return new WaitForSeconds (2);
	}

	public virtual IEnumerator CollectAndDestroy ()
	{
		StopCoroutine ("MoveCollectCoinTomoney");
		InstantiateCoinValueInfoText ();
		UpdateMoney ();
		this.RigidbodyComp.velocity = Vector3.zero;
		transform.position = this.moneyCanvasInstance.transform.position;
		transform.rotation = this.moneyCanvasInstance.transform.rotation;
		// Snaps onto the money canvas and grows by 15% for the 0.25 s before it is destroyed.
		transform.localScale = transform.localScale * 1.15f;
		soundManagerInstance.ReachTargetCoinSound.Play ();
		yield return new WaitForSeconds (0.25f);
		Destroy (gameObject);
	}

	IEnumerator SetFinalTarget ()
	{
		yield return new WaitForSeconds (0.5f);
		this.isFinalTarget = true;
	}

	IEnumerator ChangeScaleOnClick ()
	{
		// Shrinks to 75% for 0.1 s, then divides by the same factor to return to the original
		// scale.
		transform.localScale = transform.localScale * 0.75f;
		yield return new WaitForSeconds (0.1f);
		transform.localScale = transform.localScale / 0.75f;
	}

	public virtual IEnumerator MoveCollectCoinTomoney ()
	{
		if (this.hasBeenClicked) {
			StartCoroutine (ChangeScaleOnClick ());
		}
		this.RigidbodyComp.useGravity = false;
		GetComponent<Collider> ().enabled = false;
		this.RigidbodyComp.velocity = Vector3.zero;

		// The staging point is the field's starting value (0, 0.75, 0) plus the camera position
		// divided by 1.5.
		tempPos = Vector3.zero + tempPos + Camera.main.transform.position / 1.5f;
		this.StartCoroutine (SetFinalTarget ());
		// This first phase runs only for clicked coins and lasts until isFinalTarget turns true
		// after 0.5 s. Auto-collected coins go straight to the canvas.
		while (!this.isFinalTarget && this.hasBeenClicked) {
			yield return null;
			transform.position = Vector3.Lerp (transform.position, tempPos, Time.deltaTime * 5);
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Inverse (moneyCanvasInstance.transform.rotation), Time.deltaTime * 5);
		}
		// Each frame the coin covers deltaTime*3 of the remaining distance, so it eases in. The
		// loop never exits by itself.
		while (true) {
			yield return null;
			transform.rotation = Quaternion.Lerp (transform.rotation, moneyCanvasInstance.transform.rotation, Time.deltaTime * 3f);
			transform.position = Vector3.Lerp (transform.position, moneyCanvasInstance.transform.position, Time.deltaTime * 3f);
		}
	}

	protected virtual void PrepareUpdateMoney ()
	{
		this.tempRandCoins = Enemy.Instance.enemyLevel;
	}

	protected virtual void UpdateMoney ()
	{
		this.moneyInstance.UpdateCoins (this.tempRandCoins);
	}

	void InstantiateCoinValueInfoText ()
	{
		// OnMouseDown calls this before setting hasBeenClicked, so a clicked coin shows its text
		// once and the later call from CollectAndDestroy is skipped.
		if (this.hasBeenClicked) {
			return;
		}
		this.tempObj = Instantiate (this.textInfoObj, transform.position, Quaternion.identity);
		// Shows the coin value times the money multiplier; for example, 7 coins at multiplier 2
		// show "+14".
		this.tempObj.GetComponentInChildren<Text> ().text = "+" + (this.tempRandCoins * moneyInstance.coinsCountFor_X_Times_value);
		this.tempObj.GetComponent<UpdateText> ().SpeedTextGoingUp = 5;
		this.tempObj.transform.localScale = this.tempObj.transform.localScale / 1.5f;
	}


	protected virtual void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.CompareTag ("coinTarget")) {
			StartCoroutine (CollectAndDestroy ()); 
		}
	}

	void OnMouseDown ()
	{
		if (!this.hasBeenClicked) {
			// Kinematic mode stops physics from moving the coin while the coroutine drives it.
			RigidbodyComp.isKinematic = true;
			InstantiateCoinValueInfoText ();
			this.hasBeenClicked = true;
			StartCoroutine (MoveCollectCoinTomoney ());
			switch (itemType) {
			case ItemType.isCoin:
				soundManagerInstance.collectedCoinSound.Play (0.5f);
				break;
			case ItemType.isRewardCoin:
				soundManagerInstance.collectedCoinSound.Play (0.5f);
				break;
			case ItemType.isGem:
				soundManagerInstance.collectedGemSound.Play (0.5f);
				break;
			}
			Instantiate (this.ClickCoin_FX, transform.position, Quaternion.identity);
		}
	}

}
