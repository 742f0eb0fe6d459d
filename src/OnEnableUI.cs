/*
 * On enable, fires "TriggerBossText" on the first child Animator.
 */
using UnityEngine;

public class OnEnableUI : MonoBehaviour
{
	private void OnEnable()
	{
		GetComponentInChildren<Animator>().SetTrigger("TriggerBossText");
	}
}
