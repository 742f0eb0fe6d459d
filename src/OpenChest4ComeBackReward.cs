/*
 * A one-shot chest. Opening it plays the sound and effect, spawns level-based coins a frame later,
 * then destroys the chest instead of resetting it. The empty Start leaves the base class's cached
 * references unset, so this class reads the singletons directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenChest4ComeBackReward : OpenChest
{
	
	// Use this for initialization
	public override void Start ()
	{
		
	}

	void OnMouseDown ()
	{
		OpenChestFunc ();		
	}

	public override void OpenChestFunc ()
	{
		if (isOpen) {
			return;
		}
		isOpen = true;
		StartCoroutine (InstantiateChestIE ());
	}

	IEnumerator InstantiateChestIE ()
	{
		SoundManager.Instance.collectedOpenChestSound.Play ();
		Instantiate (OpenChest_FX, transform.position, Quaternion.identity);
		yield return new WaitForEndOfFrame ();
		SpawnItems (0, Enemy.Instance.enemyLevel < 5 ? Random.Range (Enemy.Instance.enemyLevel, Enemy.Instance.enemyLevel + 5 + CustomatizationManager.Instance.extraCoinsHat) : Random.Range (5 + CustomatizationManager.Instance.extraCoinsHat, 10 + CustomatizationManager.Instance.extraCoinsHat));
		yield return new WaitForEndOfFrame ();
		Destroy (gameObject);
	}
}
