/*
 * On each enable, clears the Animator's "Showed" bool, using this object's own Animator when none
 * is assigned.
 */
using System.Collections;
using UnityEngine;

public class AriggerAnimationUI : MonoBehaviour
{
	public Animator animato;

	private void OnEnable()
	{
		StartCoroutine(UpdateButtons());
	}

	private IEnumerator UpdateButtons()
	{
		if (!animato)
		{
			animato = GetComponent<Animator>();
		}
		animato.SetBool("Showed", false);
		yield return null;
	}
}
