/*
 * Static helpers shared across the program: a three-slot recent-message buffer, lazily resolved
 * scene settings that supply layer masks and flags, ground sampling by raycast or active terrain,
 * and an object-of-interest notification. Each settings accessor resolves the settings on first
 * use, finding an existing component or creating one with defaults, so callers need no setup
 * order. ConformToGround picks terrain sampling, the raycast sampler or both according to a
 * GroundConformData method, and in the combined methods tries the second only when the first
 * fails.
 */
using UnityEngine;
using System;

public class ALRITRACore 
{
	public const string VERSION = "1.0.0";

	/// <summary>
	/// The event bits.
	/// </summary>
	[Flags]
	public enum EventBits
	{
		NONE = 0,

		/// <summary>
		/// Each bit is a separate power of two so events combine in one value; for example
		/// LEFT_FOOTSTEP | LANDING is 1 + 4 = 5.
		/// </summary>
		LEFT_FOOTSTEP = 1 << 0,
		RIGHT_FOOTSTEP = 1 << 1,
		LANDING = 1 << 2,
		IMPACT = 1 << 3,

		RELEASE = 1 << 4,
		ACTION = 1 << 5
	};

	/// <summary>
	/// Ground conform related stuff
	/// </summary>
	public enum GroundConformMethod
	{
		None,
		TerrainOnly,
		RaycastOnly,
		TerrainThenRaycast,
		RaycastThenTerrain
	};

	[Serializable]
	public class GroundConformData
	{
		/// <summary>
		/// A raycastLayerMask of 0 matches no layer, so raycast sampling finds nothing until a mask
		/// is set and the default method then falls through to terrain.
		/// </summary>
		public GroundConformMethod conformMethod = ALRITRACore.GroundConformMethod.RaycastThenTerrain;
		public LayerMask raycastLayerMask = (LayerMask)0;
		public float rangeAbove = 10.0f;
		public float rangeBelow = 10.0f;
	}

	public struct MessageData
	{
		public string message;
		public float timestamp;
	}

	// For Global Scene Settings
	private static GlobalSceneSettingsALRITRA globalSceneSettings = null;
	// For the Local Object of Interest
	private static GameObject objectOfInterestListener = null;
	// Last notified object of interest
	public static GameObject ObjectOfInterest = null;

	/// <summary>
	/// The newest message sits at index 0 and the oldest falls off the end when a new one arrives.
	/// </summary>
	private static MessageData[] messages = new MessageData[3];
	public static void DisplayTextMessage(string message)
	{
		// Walking backward copies each slot before it is overwritten: slot 1 moves to 2, then slot
		// 0 moves to 1.
		for (int i = messages.Length - 1; i > 0; --i)
		{
			messages[i] = messages[i - 1];
		}

		messages[0].message = message;
		messages[0].timestamp = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// An index of 3 or more returns null and leaves elapsed unchanged; a slot never written
	/// returns a null message with elapsed equal to the time since startup.
	/// </summary>
	public static string GetDisplayMessage(uint index, ref float elapsed)
	{
		if (index < messages.Length)
		{
			elapsed = Time.realtimeSinceStartup - messages[index].timestamp;
			return messages[index].message;
		}

		return null;
	}

	public static bool UseVerboseLogging()
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		return globalSceneSettings.verboseLogging;
	}

	public static void LogVerbose(string message)
	{
		if (UseVerboseLogging())
			Debug.Log("<color=#99ffff>" + message + "</color>\n");
	}
	
	public static bool DoNotHideEffects()
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		return globalSceneSettings.doNotHideEffects;
	}

	public static bool GUIGraphicsAreHidden()
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		return globalSceneSettings.hideGUIGraphics;
	}

	public static void ToggleGUIGraphicsVisibility()
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		globalSceneSettings.hideGUIGraphics = !globalSceneSettings.hideGUIGraphics;
	}

	public static LayerMask GetWalkableLayerMask()
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		return globalSceneSettings.walkable;
	}

	public static LayerMask GetForceableLayerMask()
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		return globalSceneSettings.forceable;
	}

	public static LayerMask GetProjectableLayerMask()
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		return globalSceneSettings.projectable;
	}

	public static LayerMask GetNonProjectableLayerMask()
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		// With only the Default layer (bit 0) projectable, the complement holds layers 1 through
		// 31.
		return ~globalSceneSettings.projectable;
	}

	public static LayerMask GetCharacterLayerMask()
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		return globalSceneSettings.character;
	}

	public static LayerMask GetRolloverLayerMask()
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		return globalSceneSettings.rollover;
	}

	public static LayerMask GetRagdollLayerMask()
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		return globalSceneSettings.ragdoll;
	}

	public static float CalculateAnimationCurveDuration(AnimationCurve curve)
	{
		// An empty curve has no keys to read, so its duration is 0; otherwise the last key's time
		// is used, since AnimationCurve keeps keys sorted by time.
		if (0 == curve.length) return 0;

		return curve[curve.length - 1].time;
	}

	/// <summary>
	/// Depth-first search that tests root before its children and returns the first Transform with
	/// a matching name, or null.
	/// </summary>
	public static Transform SearchForChildOf(Transform root, string kidName)
	{
		if (root.name == kidName)
			return root;

		foreach (Transform child in root)
		{
			Transform kid = SearchForChildOf(child, kidName);
			if (kid)
				return kid;
		}

		return null;
	}

	/// <summary>
	/// Returns the index of the lowest set bit, or -1 for an empty mask; a mask of value 8 returns
	/// 3, and when several layers are set only the lowest is reported.
	/// </summary>
	public static int ExtractLayerFromLayerMask(LayerMask mask)
	{
		uint maskBit = 1;

		for (int i = 0; i < 32; ++i)
		{
			if ((mask.value & maskBit) != 0)
				return i;

			maskBit <<= 1;
		}

		return -1;
	}

	/// <summary>
	/// First looks upward for the nearest non-terrain collider within rangeAbove and, if one is
	/// hit, starts the downward ray at that hit instead of the full range. Example: pos.y 5, ranges
	/// 10 and 10, ceiling at y 8 gives rangeAbove 3, so the ray starts at y 8 and travels 13 units
	/// down to y -5. On a miss groundHeight stays pos.y.
	/// </summary>
	public static bool SampleGroundInRange(
		Vector3 pos, LayerMask layerMask, 
		float rangeAbove, float rangeBelow, 
		out float groundHeight)
	{
		RaycastHit[] hits = Physics.RaycastAll(pos, Vector3.up, rangeAbove, layerMask);
		float nearST = Mathf.Infinity;
		int nearSTIndex = -1;
		for (int i = 0; i < hits.Length; ++i)
		{
			if (hits[i].collider is TerrainCollider)
				continue;

			if (hits[i].distance < nearST)
			{
				nearST = hits[i].distance;
				nearSTIndex = i;
			}
		}

		if (-1 != nearSTIndex)
			rangeAbove = hits[nearSTIndex].point.y - pos.y;

		Vector3 tPos = pos;
		tPos.y += rangeAbove;

		RaycastHit rch;
		if (Physics.Raycast(tPos, Vector3.down, out rch, rangeAbove + rangeBelow, layerMask))
		{
			groundHeight = rch.point.y;
			return true;
		}
		
		groundHeight = pos.y;

		return false;
	}

	public static bool SampleGroundInRange(
		Vector3 pos, LayerMask layerMask, 
		float rangeAbove, float rangeBelow, 
		out float groundHeight, out Vector3 groundNormal)
	{
		RaycastHit[] hits = Physics.RaycastAll(pos, Vector3.up, rangeAbove, layerMask);
		float nearST = Mathf.Infinity;
		int nearSTIndex = -1;
		for (int i = 0; i < hits.Length; ++i)
		{
			if (hits[i].collider is TerrainCollider)
				continue;

			if (hits[i].distance < nearST)
			{
				nearST = hits[i].distance;
				nearSTIndex = i;
			}
		}

		if (-1 != nearSTIndex)
			rangeAbove = hits[nearSTIndex].point.y - pos.y;

		Vector3 tPos = pos;
		tPos.y += rangeAbove;

		RaycastHit rch;
		if (Physics.Raycast(tPos, Vector3.down, out rch, rangeAbove + rangeBelow, layerMask))
		{
			groundNormal = rch.normal;
			groundHeight = rch.point.y;
			return true;
		}

		groundNormal = Vector3.up;
		groundHeight = pos.y;

		return false;
	}

	/// <summary>
	/// SampleHeight is relative to the terrain's own position, so that y is added: a terrain at y
	/// -20 sampling 25 gives 5. Without an active terrain it returns false with the height left at
	/// pos.y.
	/// </summary>
	public static bool SampleTerrain(Vector3 pos, out float conformedY)
	{
		Terrain terrain = Terrain.activeTerrain;
		if (null == terrain)
		{
			conformedY = pos.y;
			return false;
		}
		
		float localHeight = terrain.SampleHeight(pos);
		conformedY = terrain.transform.position.y + localHeight;
		return true;
	}

	public static bool SampleTerrain(Vector3 pos, out float conformedY, out Vector3 groundNormal)
	{
		Terrain terrain = Terrain.activeTerrain;
		if (null == terrain)
		{
			conformedY = pos.y;
			groundNormal = Vector3.up;
			return false;
		}
		
		float localHeight = terrain.SampleHeight(pos);
		conformedY = terrain.transform.position.y + localHeight;

		// GetInterpolatedNormal takes 0 to 1 coordinates across the terrain, so the position is
		// made local and scaled by size: local x 125 on a 500-wide terrain gives 0.25.
		Vector3 localPos = pos - terrain.transform.position;
		Vector2 normalizedPos = new Vector2(Mathf.InverseLerp(0, terrain.terrainData.size.x, localPos.x),
											Mathf.InverseLerp(0, terrain.terrainData.size.z, localPos.z));

		groundNormal = terrain.terrainData.GetInterpolatedNormal(normalizedPos.x, normalizedPos.y);

		return true;
	}

	/// <summary>
	/// Only groundPos.y changes; None keeps pos and an up normal. Since both samplers leave the
	/// height at pos.y when they fail, a total miss keeps the original height.
	/// </summary>
	public static void ConformToGround(ALRITRACore.GroundConformData groundConforming, Vector3 pos, out Vector3 groundPos, out Vector3 groundNormal)
	{
		groundPos = pos;

		switch (groundConforming.conformMethod)
		{
			case GroundConformMethod.TerrainOnly:
			{
				float conformedY;
				SampleTerrain(groundPos, out conformedY, out groundNormal);
				groundPos.y = conformedY;
			}
			break;

			case GroundConformMethod.RaycastOnly:
			{
				float conformedY;
				ConformToRaycast(groundConforming, groundPos, out conformedY, out groundNormal);
				groundPos.y = conformedY;
			}
			break;

			case GroundConformMethod.TerrainThenRaycast:
			{
				float conformedY;
				if (!SampleTerrain(groundPos, out conformedY, out groundNormal))
					ConformToRaycast(groundConforming, groundPos, out conformedY, out groundNormal);
				groundPos.y = conformedY;
			}
			break;

			case GroundConformMethod.RaycastThenTerrain:
			{
				float conformedY;
				if (!ConformToRaycast(groundConforming, groundPos, out conformedY, out groundNormal))
					SampleTerrain(groundPos, out conformedY, out groundNormal);
				groundPos.y = conformedY;
			}
			break;

			default:
			{
				groundNormal = Vector3.up;
			}
			break;
		}
	}

	public static bool SceneCameraExists(string cameraName)
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		return globalSceneSettings.SceneCameraExists(cameraName);
	}

	public static Camera FindSceneCamera(string cameraName)
	{
		if (null == globalSceneSettings)
			ResolveGlobalSceneSettings();

		return globalSceneSettings.FindSceneCamera(cameraName);
	}

	/// <summary>
	/// DontRequireReceiver means a listener without an OnObjectOfInterestNotify handler raises no
	/// error; only one listener is kept, and registering another replaces it.
	/// </summary>
	public static void PostObjectOfInterest(Transform ooi)
	{
		ObjectOfInterest = ooi.gameObject;
		if (objectOfInterestListener != null)
			objectOfInterestListener.SendMessage("OnObjectOfInterestNotify", ooi, SendMessageOptions.DontRequireReceiver);
	}

	public static void RegisterObjectOfInterestListener(GameObject ooiListener)
	{
		objectOfInterestListener = ooiListener;
	}

	/// <summary>
	/// Uses the first GlobalSceneSettingsALRITRA found; if none exists it builds one on a new
	/// GameObject with every mask on the Default layer, verbose logging on, effects and GUI
	/// graphics shown, and NotEditable set.
	/// </summary>
	private static void ResolveGlobalSceneSettings()
	{
		globalSceneSettings = UnityEngine.Object.FindObjectOfType(typeof(GlobalSceneSettingsALRITRA)) as GlobalSceneSettingsALRITRA;
		if (null == globalSceneSettings)
		{
			GameObject gssgo = new GameObject("Global Scene Settings");
			globalSceneSettings = gssgo.AddComponent<GlobalSceneSettingsALRITRA>();
			globalSceneSettings.hideFlags |= HideFlags.NotEditable;
			// NameToLayer returns a layer index, not a bit, so each mask takes that layer's bit.
			globalSceneSettings.walkable = 1 << LayerMask.NameToLayer("Default");
			globalSceneSettings.forceable = 1 << LayerMask.NameToLayer("Default");
			globalSceneSettings.projectable = 1 << LayerMask.NameToLayer("Default");
			globalSceneSettings.character = 1 << LayerMask.NameToLayer("Default");
			globalSceneSettings.rollover = 1 << LayerMask.NameToLayer("Default");
			globalSceneSettings.ragdoll = 1 << LayerMask.NameToLayer("Default");
			globalSceneSettings.doNotHideEffects = false;
			globalSceneSettings.verboseLogging = true;
			globalSceneSettings.hideGUIGraphics = false;
		}
	}

	/// <summary>
	/// On a miss conformedY stays pos.y and the normal is up, and false lets ConformToGround fall
	/// back to terrain.
	/// </summary>
	private static bool ConformToRaycast(ALRITRACore.GroundConformData groundConforming, Vector3 pos, out float conformedY, out Vector3 groundNormal)
	{
		if (!SampleGroundInRange(pos, groundConforming.raycastLayerMask, groundConforming.rangeAbove, groundConforming.rangeBelow, out conformedY, out groundNormal))
		{
			conformedY = pos.y;
			return false;
		}
		
		return true;
	}
}
