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
		while (true)
		{
			if (!isPress)
			{
				transform.position = Vector3.Lerp(transform.position, tvTargetInstance.transform.position, Time.deltaTime * 7);
				transform.rotation = Quaternion.Lerp(transform.rotation, tvTargetInstance.transform.rotation, Time.deltaTime / Time.maximumDeltaTime);
			}
			else
			{
				// Once pressed the popup rises 5 units above the target, out of the way.
				transform.position = Vector3.Lerp(transform.position, tvTargetInstance.transform.position + new Vector3(0, 5, 0), Time.deltaTime * 2);
			}
			yield return null;
		}
	}

	protected IEnumerator PrepareToDestroyTV()
	{
		isPress = true;
		yield return new WaitForSeconds(2.0f);
		Destroy(gameObject);
	}
}
