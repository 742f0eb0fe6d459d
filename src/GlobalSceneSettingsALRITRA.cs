using UnityEngine;

/// <summary>
/// The scene's settings for the effects: the layers they use, logging, hiding and the named scene
/// cameras. Read through ALRITRACore, which makes one with defaults when the scene has none.
/// </summary>
[AddComponentMenu("ReadyMade FX/Misc/Global Scene Settings")]
public class GlobalSceneSettingsALRITRA : MonoBehaviour
{
	public LayerMask walkable;
	public LayerMask forceable;
	public LayerMask projectable;
	public LayerMask character;
	public LayerMask rollover;
	public LayerMask ragdoll;

	public bool doNotHideEffects;
	public bool verboseLogging;
	public bool hideGUIGraphics;

	public bool SceneCameraExists(string cameraName)
	{
		return FindSceneCamera(cameraName) != null;
	}

	// The active scene camera with that name, or null.
	public Camera FindSceneCamera(string cameraName)
	{
		foreach (Camera sceneCamera in FindObjectsOfType<Camera>())
		{
			if (sceneCamera.name == cameraName)
			{
				return sceneCamera;
			}
		}
		return null;
	}
}
