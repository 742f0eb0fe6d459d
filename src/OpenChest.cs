/*
 * A clickable chest that plays a sound and effect, rolls a random outcome, spawns coins, gems or a
 * video-reward TV, and then returns to its start markers. isOpen blocks repeat openings:
 * OpenChestFunc sets it, and only OpenChestLater clears it, one second after its own opening call.
 * Coin counts depend on the enemy level and the hat's extra coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class OpenChest : MonoBehaviour
{
	public Transform startPos;
	public GameObject OpenChest_FX;
	public GameObject VideoRewardTV;
	public GameObject coinObj;
	public GameObject gemObj;
	public GameObject coverObj;
	public GameObject chestObjStartPos;
	public GameObject coverObjStartPos;
	public bool isOpen;
	Rigidbody rigidbodyCom;
	Rigidbody rigidBodyCoverCom;
	CustomatizationManager customatizationManagerInstance;
	SoundManager soundManagerInstance;
	Enemy enemyInstance;

	// Use this for initialization
	public virtual void Start ()
	{
		this.rigidbodyCom = GetComponent<Rigidbody> ();
		this.rigidBodyCoverCom = coverObj.GetComponent<Rigidbody> ();
		this.customatizationManagerInstance = CustomatizationManager.Instance;
		this.enemyInstance = Enemy.Instance;
		this.soundManagerInstance = SoundManager.Instance;
	}

	 void OnMouseDown ()
	{
		OpenChestFunc ();		
	}

	public virtual IEnumerator OpenChestLater ()
	{
		yield return new WaitForSeconds (5);
		OpenChestFunc ();
		yield return new WaitForSeconds (1f);
		isOpen = false;
	}

	public virtual void OpenChestFunc ()
	{
		// While isOpen is true, a further click does nothing.
		if (isOpen) {
			return;
		}
		isOpen = true;
		soundManagerInstance.collectedOpenChestSound.Play ();
		Instantiate (OpenChest_FX, transform.position, Quaternion.identity);
		// Rolls 0..3. Cases 0 and 2 give coins and cases 1 and 3 give gems, but cases 0 and 1 can
		// spawn a TV instead when an ad is ready.
		switch (Random.Range (0, 4)) {
		case 0:
			// A TV needs Heyzap or Unity Ads to be ready and the level to be above 10; otherwise
			// coins drop.
			if (HZIncentivizedAd.isAvailable () || Advertisement.IsReady ()) {
				if (enemyInstance.enemyLevel > 10) {
					Instantiate (VideoRewardTV, transform.position, Quaternion.identity);
				} else {
					
					// Below level 5 the count is Range(level, level+5+hat), so level 2 with hat 0
					// gives 2..6. From level 5 up it is 5+hat..9+hat.
					SpawnItems (0, enemyInstance.enemyLevel < 5 ? Random.Range (enemyInstance.enemyLevel, enemyInstance.enemyLevel + 5 + customatizationManagerInstance.extraCoinsHat) : Random.Range (5 + customatizationManagerInstance.extraCoinsHat, 10 + customatizationManagerInstance.extraCoinsHat));

				}
			} else {
				
				SpawnItems (0, enemyInstance.enemyLevel < 5 ? Random.Range (enemyInstance.enemyLevel, enemyInstance.enemyLevel + 5 + customatizationManagerInstance.extraCoinsHat) : Random.Range (5 + customatizationManagerInstance.extraCoinsHat, 10 + customatizationManagerInstance.extraCoinsHat));

			}

			break;
		case 1:
			// Only Unity Ads readiness counts here, together with a level above 5; otherwise one
			// or two gems drop.
			if (Advertisement.IsReady () && enemyInstance.enemyLevel > 5) {
				Instantiate (VideoRewardTV, transform.position, Quaternion.identity);
			} else {
				SpawnItems (1, Random.Range (1, 3));
			}

			break;
		case 2:
			SpawnItems (0, enemyInstance.enemyLevel < 5 ? Random.Range (enemyInstance.enemyLevel, enemyInstance.enemyLevel + 5 + customatizationManagerInstance.extraCoinsHat) : Random.Range (5 + customatizationManagerInstance.extraCoinsHat, 10 + customatizationManagerInstance.extraCoinsHat));

			break;
		case 3:
			SpawnItems (1, Random.Range (1, 3));
			break;
		case 4:
			SpawnItems (0, enemyInstance.enemyLevel < 5 ? Random.Range (enemyInstance.enemyLevel, enemyInstance.enemyLevel + 5 + customatizationManagerInstance.extraCoinsHat) : Random.Range (5 + customatizationManagerInstance.extraCoinsHat, 10 + customatizationManagerInstance.extraCoinsHat));
			break;
		}
		// Runs after every outcome and returns the chest and cover to their start pose.
		ResetChest ();
	}

	/// <summary>
	/// Type 0 spawns coins and type 1 spawns gems; any other type, or a count of 0 or less, spawns
	/// nothing. Each item lands up to 1 unit sideways, 0.2–0.5 up and up to 1.2 deep from the
	/// chest.
	/// </summary>
	protected virtual void SpawnItems (int itemType, int count)
	{
		
		switch (itemType) {
		case 0:
			for (var i = 0; i < count; i++) {
				Instantiate (coinObj, transform.position + new Vector3 (Random.Range (-1f, 1f), Random.Range (0.2f, 0.5f), Random.Range (-1.2f, 1.2f)), Quaternion.identity);
			}
			break;
		case 1:
			for (var i = 0; i < count; i++) {
				Instantiate (gemObj, transform.position + new Vector3 (Random.Range (-1f, 1f), Random.Range (0.2f, 0.5f), Random.Range (-1.2f, 1.2f)), Quaternion.identity);
			}
			break;
		}	
	}
	protected virtual void ResetChest ()
	{
		// Kinematic mode and zero velocity stop physics from moving the pieces while they are put
		// back.
		rigidbodyCom.useGravity = false;
		rigidBodyCoverCom.useGravity = false;
		rigidbodyCom.isKinematic = true;
		rigidBodyCoverCom.isKinematic = true;
		rigidbodyCom.velocity = Vector3.zero;
		rigidBodyCoverCom.velocity = Vector3.zero;
		// Moves the chest's parent under startPos's parent and zeroes its local pose, then
		// restores the chest's and cover's local values from their marker objects.
		transform.parent.transform.parent = startPos.transform.parent.transform;
		transform.parent.transform.localPosition = Vector3.zero;
		transform.parent.transform.localRotation = Quaternion.identity;
		this.coverObj.transform.localPosition = coverObjStartPos.transform.localPosition;
		this.transform.localPosition = chestObjStartPos.transform.localPosition;
		this.transform.localRotation = startPos.transform.parent.localRotation;
		this.coverObj.transform.localRotation = coverObjStartPos.transform.localRotation;
	}
}
