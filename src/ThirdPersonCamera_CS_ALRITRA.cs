using UnityEngine;

/// <summary>
/// A character's third-person camera: keeps cameraTransform (the main camera when unset) distance
/// behind and height above the character, looking at it.
/// </summary>
[AddComponentMenu("ReadyMade FX/ALRITRA Demo/Third Person Camera")]
public class ThirdPersonCamera_CS_ALRITRA : MonoBehaviour
{
	public Transform cameraTransform;
	public float distance = 7f;
	public float height = 3f;

	void Awake()
	{
		if (cameraTransform == null && Camera.main != null)
		{
			cameraTransform = Camera.main.transform;
		}
	}

	void LateUpdate()
	{
		if (cameraTransform == null)
		{
			return;
		}
		cameraTransform.position = transform.position - transform.forward * distance + Vector3.up * height;
		cameraTransform.LookAt(transform.position + Vector3.up * (height * 0.5f));
	}
}
