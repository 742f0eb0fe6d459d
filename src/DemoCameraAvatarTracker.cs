using UnityEngine;

/// <summary>
/// The demo camera's follow of the player's avatar (its target): the follow camera of
/// SmoothFollowCS.
/// </summary>
[AddComponentMenu("ReadyMade FX/ALRITRA Demo/Demo Camera Avatar Tracker")]
public class DemoCameraAvatarTracker : SmoothFollowCS
{
}
