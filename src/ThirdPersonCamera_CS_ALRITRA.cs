using UnityEngine;

/// <summary>
/// A character's third-person camera: the camera that the SOTT cinema camera starts from.
/// </summary>
[AddComponentMenu("ReadyMade FX/ALRITRA Demo/Third Person Camera")]
public class ThirdPersonCamera_CS_ALRITRA : MonoBehaviour
{
	public Transform cameraTransform;
}
