using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the popups (quit, rate, hero-skill card): two buttons, and the same flight as the video
/// TV, toward the TV target and away once pressed, before the popup removes itself.
/// </summary>
public class UIPopup : MonoBehaviour
{
	public Button leftBtn, rightBtn;

	protected AnimParameterSetter animo;
	protected bool isPress;
	protected SoundManager soundManagerInstance;
	protected TVTarget tvTargetInstance;
	protected GameManager gameManagerInstance;

	void Awake()
	{
		animo = GetComponent<AnimParameterSetter>();
	}

	public virtual IEnumerator Start()
	{
		soundManagerInstance = SoundManager.Instance;
		gameManagerInstance = GameManager.Instance;
		tvTargetInstance = TVTarget.Instance;
		// Started by name so that subclasses can stop and restart it.
		StartCoroutine("MoveTVToTarget");
		yield break;
	}

	public virtual IEnumerator MoveTVToTarget()
	{
		return FlyToTarget(transform, tvTargetInstance.transform, () => isPress);
	}

	protected IEnumerator PrepareToDestroyTV()
	{
		return Dismiss(() => isPress = true, () => Destroy(gameObject));
	}

	/// <summary>
	/// Flies toward the target, or rises 5 units above it once pressed, out of the way.
	/// </summary>
	public static IEnumerator FlyToTarget(Transform flyer, Transform target, Func<bool> isPressed)
	{
		while (true)
		{
			if (!isPressed())
			{
				flyer.position = Vector3.Lerp(flyer.position, target.position, Time.deltaTime * 7);
				flyer.rotation = Quaternion.Lerp(flyer.rotation, target.rotation, Time.deltaTime / Time.maximumDeltaTime);
			}
			else
			{
				flyer.position = Vector3.Lerp(flyer.position, target.position + new Vector3(0, 5, 0), Time.deltaTime * 2);
			}
			yield return null;
		}
	}

	/// <summary>
	/// Marks the popup pressed so it flies off, and removes it 2 seconds later.
	/// </summary>
	public static IEnumerator Dismiss(Action press, Action destroy)
	{
		press();
		yield return new WaitForSeconds(2.0f);
		destroy();
	}
}
