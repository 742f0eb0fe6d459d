/*
 * The gem version of the pickup. It flies to the gem target, restarts that target's ShowGemsPanel
 * coroutine and adds exactly one gem, whatever tempRandCoins holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollectGem : CollectCoin
{

	protected override void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("gemTarget")) {
			StartCoroutine (CollectAndDestroy ()); 
		}
	}

	public override IEnumerator CollectAndDestroy ()
	{
		// Stopping and then restarting ShowGemsPanel makes each arriving gem begin the panel
		// sequence again.
		gemTargetInstance.StopCoroutine ("ShowGemsPanel");
		this.gemTargetInstance.animParameterSetterCom.Value = false;
		this.gemTargetInstance.StartCoroutine ("ShowGemsPanel");
		transform.position = this.gemTargetInstance.transform.position;
		transform.rotation = this.gemTargetInstance.transform.rotation;
		transform.localScale = transform.localScale * 1.1f;
		this.UpdateMoney ();
		yield return new WaitForSeconds (0.25f);
		Destroy (gameObject);
	}

	public override IEnumerator MoveCollectCoinTomoney ()
	{
		this.RigidbodyComp.useGravity = false;
		this.RigidbodyComp.velocity = Vector3.zero;
		this.StartCoroutine ("SetFinalTarget");
		// The collider stays on, set as a trigger, so reaching the "gemTarget" collider can fire
		// OnTriggerEnter.
		GetComponent<Collider> ().isTrigger = true;
		// Unlike the base class, this 0.5 s first phase runs whether or not the gem was clicked,
		// and it heads to half the camera position.
		while (!this.isFinalTarget) {
			yield return null;
			transform.position = Vector3.Lerp (transform.position, Vector3.zero + Camera.main.transform.position / 2, Time.deltaTime * 3);
		}
		while (true) {
			// The position rate is deltaTime alone, a third of the base coin's rate.
			transform.position = Vector3.Lerp (transform.position, gemTargetInstance.transform.position, Time.deltaTime);
			transform.localRotation = Quaternion.Lerp (transform.localRotation, gemTargetInstance.transform.rotation, Time.deltaTime * 3);
			yield return null;
		}
	}

	protected override void PrepareUpdateMoney ()
	{
		this.tempRandCoins = 1;
	}

	protected override void UpdateMoney ()
	{
		Money.Instance.UpdateGems (1);
	}


}
