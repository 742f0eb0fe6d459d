using UnityEngine;

/// <summary>
/// The demo scene's manager: names the player's avatar for the demo interface.
/// </summary>
[AddComponentMenu("ReadyMade FX/ALRITRA Demo/Scene Manager")]
public class SceneManager : MonoBehaviour
{
	public GameObject playerAvatar;
}
