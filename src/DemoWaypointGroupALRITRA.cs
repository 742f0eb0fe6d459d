using UnityEngine;

/// <summary>
/// A group of waypoints (its children tagged "Waypoint"; the group is tagged "WaypointGroup") that
/// one DemoRoamingNPCMotorALRITRA follows; it sets itself as the follower.
/// </summary>
[AddComponentMenu("ReadyMade FX/ALRITRA Demo/Demo Waypoint Group")]
public class DemoWaypointGroupALRITRA : MonoBehaviour
{
	public GameObject waypointFollower;
}
