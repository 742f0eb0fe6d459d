/*
 * Popup that brings an object to the front and sends it back. The right button reparents the
 * object under the TV target and starts an endless loop that eases it toward targetParentT, while
 * a helper object's rotation, flipped half a turn, sets which way it faces. The left button clears
 * the animation flag and then isPress, so the same loop eases the object back toward parentObj.
 * The object is then reparented, the loop is stopped and the object is snapped into place. Start
 * caches the singletons and wires both buttons, so neither does anything before Start has run.
 */
using System.Collections;
using UnityEngine;

public class BrintToFrontUI : UIPopup
{
	public GameObject objToMoveChangeParent;

	public Transform parentObj;

	private Transform targetParentT;

	private GameObject tempRotationObj;

	private float camDistanceLocal = 10f;

	private void OnDisable()
	{
		// While isPress is still set, the object is parented under the TV target rather than
		// parentObj, so it is destroyed along with the popup.
		if (objToMoveChangeParent && isPress)
		{
			Destroy(objToMoveChangeParent);
		}
		Destroy(tempRotationObj);
		Debug.Log("Close");
	}

	public override IEnumerator Start()
	{
		// Empty helper whose rotation is the goal the easing loop turns the object toward.
		tempRotationObj = new GameObject();
		soundManagerInstance = SoundManager.Instance;
		tvTargetInstance = TVTarget.Instance;
		targetParentT = tvTargetInstance.targetHeroSkillsUI;
		ButtonSetupWatchVideo(leftBtn, rightBtn);
		yield return new WaitForSeconds(10f);
	}

	private void ButtonSetupWatchVideo(UnityEngine.UI.Button button1, UnityEngine.UI.Button button2)
	{
		// The left button closes and the right button opens; the listeners are added once, in
		// Start.
		button1.onClick.AddListener(delegate
		{
			ClosePopup();
		});
		button2.onClick.AddListener(delegate
		{
			OpenPopup();
		});
	}

	private void OpenPopup()
	{
		// isPress is set at the start of MoveTVToTarget, so an open while the popup is already
		// open does nothing.
		if (!isPress)
		{
			// A close still pending would put the object back behind this opening.
			StopCoroutine("SetBackParent");
			// Parenting under the TV target makes the object follow it while the loop eases it
			// toward targetParentT.
			objToMoveChangeParent.transform.parent = tvTargetInstance.transform;
			StartCoroutine(FlipBackToFront());
			// The loop is stopped by name before it is restarted, so only one loop drives the
			// transform.
			StopCoroutine("MoveTVToTarget");
			StartCoroutine("MoveTVToTarget");
		}
	}

	/// <summary>
	/// Runs until SetBackParent stops it. With a factor of deltaTime * 3 at 60 fps (0.05), each
	/// frame moves the object 5% of the remaining gap.
	/// </summary>
	public override IEnumerator MoveTVToTarget()
	{
		isPress = true;
		soundManagerInstance.uiConfirmPlaySound.Play();
		// The goal starts as the TV target's rotation; FlipBackToFront adds a half turn to it 0.1
		// s later.
		tempRotationObj.transform.rotation = tvTargetInstance.transform.rotation;
		yield return new WaitForEndOfFrame();
		while (true)
		{
			if (isPress)
			{
				objToMoveChangeParent.transform.position = Vector3.Lerp(objToMoveChangeParent.transform.position, targetParentT.position, Time.deltaTime * 3f);
				objToMoveChangeParent.transform.rotation = Quaternion.Lerp(objToMoveChangeParent.transform.rotation, tempRotationObj.transform.rotation, Time.deltaTime * 8f);
			}
			else
			{
				objToMoveChangeParent.transform.position = Vector3.Lerp(objToMoveChangeParent.transform.position, parentObj.transform.position, Time.deltaTime * 6f);
				objToMoveChangeParent.transform.rotation = Quaternion.Lerp(objToMoveChangeParent.transform.rotation, tempRotationObj.transform.rotation, Time.deltaTime * 10f);
			}
			yield return null;
		}
	}

	private IEnumerator FlipBackToFront()
	{
		yield return new WaitForSeconds(0.1f);
		// The half turn makes the eased rotation show the object's other side; the animation flag
		// is set afterwards.
		tempRotationObj.transform.Rotate(Vector3.up * 180f);
		animo.Value = true;
	}

	/// <summary>
	/// isPress is cleared 0.05 s after the animation flag; reparenting and snapping follow 0.5 s
	/// later, when the loop has eased back toward parentObj. Started by name so that an open stops it.
	/// </summary>
	private IEnumerator SetBackParent()
	{
		animo.Value = false;
		yield return new WaitForSeconds(0.05f);
		isPress = false;
		yield return new WaitForSeconds(0.5f);
		// The loop is stopped before the snap, so nothing eases the object off its final parentObj
		// pose.
		objToMoveChangeParent.transform.parent = parentObj.transform;
		StopCoroutine("MoveTVToTarget");
		objToMoveChangeParent.transform.position = parentObj.transform.position;
		objToMoveChangeParent.transform.rotation = parentObj.transform.rotation;
	}

	private void ClosePopup()
	{
		StartCoroutine("SetBackParent");
		soundManagerInstance.uiNegativeapSound.Play();
	}
}
