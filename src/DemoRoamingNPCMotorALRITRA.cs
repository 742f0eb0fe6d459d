/*
 * Walks a character around a loop of waypoint transforms by steering CharacterMotor_CS in each
 * LateUpdate, and switches between walk and jump-pose animations as the motor reports jumps and
 * landings through the IMotorALRITRA callbacks. If no waypoints are assigned, Start calls
 * initWaypoints to claim the nearest "WaypointGroup"-tagged group that has no follower yet and to
 * take its "Waypoint"-tagged children, sorted by name. Start then aims at the closest waypoint, or
 * at the one after it if the character already stands there. While suspended, the motor is
 * disabled and movement input is zeroed every frame.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ReadyMade FX/ALRITRA Demo/Demo Roaming NPC Motor")]
[RequireComponent(typeof(CharacterMotor_CS))]

public class DemoRoamingNPCMotorALRITRA : MonoBehaviour, IMotorALRITRA {
	public AnimationClip walkAnimation;
	public AnimationClip jumpPoseAnimation;
	/// <summary>
	/// Visited in array order, wrapping from the last waypoint back to the first.
	/// </summary>
	public Transform[] roamingWaypoints;
	
	/// <summary>
	/// Compared against the horizontal XZ distance only.
	/// </summary>
	public float waypointThresholdDistance = 0.5f;
	
	private bool isSuspended = false;
	private bool isAirborne = false;
	private bool inJumpPose = false;
	
	private CharacterMotor_CS motor;
	private Animation anim;
	private int goalWaypoint;
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private int GetNextWaypoint( int whichWaypoint ) {
		// Wraps to 0 after the last index; it needs at least one waypoint.
		return ( whichWaypoint + 1 ) % roamingWaypoints.Length;
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private float DistanceToWaypoint( int whichWaypoint ) {
		// Height is ignored, so a waypoint above or below the path still counts as reached.
		Vector2 a;
		a.x = transform.position.x;
		a.y = transform.position.z;
		
		Vector2 b;
		b.x = roamingWaypoints[ whichWaypoint ].position.x;
		b.y = roamingWaypoints[ whichWaypoint ].position.z;
		
		return Vector2.Distance( a, b );
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	void Start() {
		initWaypoints();
		
		motor = GetComponent<CharacterMotor_CS>();
		anim = GetComponent<Animation>();
		
		if( anim != null && walkAnimation != null ) {
			anim.Play( walkAnimation.name );
		}
		
		if( roamingWaypoints.Length > 0 ) {
			var first = 0;
			var firstDistance = DistanceToWaypoint( first );
			
			for( int i=1; i < roamingWaypoints.Length; ++i ) {
				var iDistance = DistanceToWaypoint( i );
				if( iDistance < firstDistance ) {
					firstDistance = iDistance;
					first = i;
				}
			}
			
			// With the nearest waypoint 0.3 away and a threshold of 0.5, the character starts
			// toward the following waypoint.
			if( firstDistance < waypointThresholdDistance ) {
				goalWaypoint = GetNextWaypoint( first );
			} else {
				goalWaypoint = first;
			}
		}
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	void LateUpdate() {
		// Cleared every frame, so a jump request lasts for at most one frame.
		motor.inputJump = false; // clear it in case it's been set to true...
		
		if( isSuspended ) {
			motor.movement.velocity = Vector3.zero;
			motor.inputMoveDirection = Vector3.zero;
			return;
		}
		
		if( roamingWaypoints.Length > 0 ) {
			float distance = DistanceToWaypoint( goalWaypoint );
			if( distance < waypointThresholdDistance ) {
				goalWaypoint = GetNextWaypoint( goalWaypoint );
				// Random.Range with ints excludes the upper bound, giving 0 to 9, so only 9
				// passes: a 1-in-10 chance of a jump at each waypoint reached.
				motor.inputJump = ( Random.Range( 0, 10 ) >= 9 );
			}
			
			var goalPoint = roamingWaypoints[ goalWaypoint ].position;
			// Flattening the target to the character's own height makes LookAt turn only around
			// the vertical axis.
			goalPoint.y = transform.position.y;
			
			transform.LookAt( goalPoint );
			
			Vector3 moveDirection = transform.forward;
			motor.inputMoveDirection = moveDirection.normalized;
		}
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	public bool IsSuspended() { // IMotorALRITRA
		return isSuspended;
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

	public void SetSuspendedState( bool flag ) { // IMotorALRITRA
		// Acts only on real transitions, so repeated calls with the same flag neither toggle the
		// motor nor restart the walk cross-fade.
		if( isSuspended && !flag ) {
			// resuming from suspend...
			SwitchToWalkAnimation();
			motor.enabled = true; // will set CharacterController to enabled...
			
		} else if( !isSuspended && flag ) {
			// entering suspended state...
			motor.enabled = false; // will set CharacterController to disabled...
		}
		
		isSuspended = flag;
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	public bool IsAirborne() { // IMotorALRITRA
		return isAirborne;
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -

	public void OnLand() { // IMotorALRITRA
		// landed...
		SendMessage( "OnLandingEvent", SendMessageOptions.DontRequireReceiver );
		
		// return to walk animation when char falls and returns to ground (also in SetSuspended)...
		if( inJumpPose ) {
			SwitchToWalkAnimation();
		}
		
		isAirborne = false;
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	public void OnFall() { // IMotorALRITRA
		// Only the airborne flag changes; a fall leaves the current animation running.
		isAirborne = true;
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	public void OnJump() { // IMotorALRITRA
		if( !inJumpPose ) {
			SwitchToJumpPoseAnimation();
		}
		isAirborne = true;
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	void SwitchToWalkAnimation() {
		if( anim != null && walkAnimation != null ) {
			anim.CrossFade( walkAnimation.name, 0.3f ); // default fadeLength = 0.3f...
			inJumpPose = false;
		}
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	void SwitchToJumpPoseAnimation() {
		if( anim != null && jumpPoseAnimation != null ) {
			// need to reset the wrapMode on the looping jumpPose animation...	
			anim[ jumpPoseAnimation.name ].wrapMode = WrapMode.ClampForever;
			
			// freeze frame into the up portion of a jump...
			anim.CrossFade( jumpPoseAnimation.name, 0.2f ); // default fadeLength = 0.3f;
			// OnLand checks this flag to decide whether to return to the walk animation.
			inJumpPose = true;
		}
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private static int CompareTransformsByName( Transform a, Transform b ) {
		return string.Compare( a.name, b.name );
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private bool RoamingWaypointsAreDefined() {
		// True if at least one entry is non-null, so a single valid waypoint stops the group
		// search.
		if( roamingWaypoints.Length > 0 ) {
			foreach( var t in roamingWaypoints ) {
				if( t != null ) {
					return true;
				}
			}
		}
		return false;
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private float closestWaypointDistanceSqr( GameObject waypointGroup, Vector3 position ) {
		// Stays Infinity when the group has no "Waypoint"-tagged children, so such a group loses
		// to any group with waypoints and is never picked by the strict comparison at 804.
		float minDistance = Mathf.Infinity;
		
		foreach( Transform waypoint in waypointGroup.transform ) {
			if( waypoint != null && waypoint.CompareTag( "Waypoint" ) ) {
				// get the squared distance to avoid a possible sqrt calculation...
				float distance;
				
				var toCandidate = position - waypoint.transform.position;
				distance = toCandidate.sqrMagnitude;
				
				if( distance < minDistance ) {
					minDistance = distance;
				}
			}
		}
		
		return minDistance;
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private void initWaypoints() {
		// this code will look for a waypoint group near the object in the scene...
		
		if( RoamingWaypointsAreDefined() ) {
			return;
		}
		
		// get all the waypoint groups in the scene...
		
		GameObject[] waypointGroups = null;
		
		try {
			// FindGameObjectsWithTag throws UnityException when the tag is not defined; the
			// warning is logged and the search continues with no groups.
			waypointGroups = GameObject.FindGameObjectsWithTag( "WaypointGroup" );
		}
		catch( UnityException e ) {
			Debug.LogWarning( GetType().Name + ": " + e.Message + ". => " + name );
		}
		
		// determine which waypoint group is the closest...
		
		GameObject roamingWaypointGroup = null;
		
		if( waypointGroups != null ) {
			List<GameObject> waypointGroupCandidates = new List<GameObject>();
			
			// first cull the "follower" waypoint groups before checking distances...
			for( int i=0; i < waypointGroups.Length; ++i ) {
				var waypointGroup = waypointGroups[ i ].GetComponent<DemoWaypointGroupALRITRA>();
				// Groups that already have a follower are skipped; together with the claim at 817,
				// later NPCs pick other groups, in the order their Start methods run.
				if( waypointGroup != null && waypointGroup.waypointFollower == null ) {
					waypointGroupCandidates.Add( waypointGroup.gameObject );
				}
			}
			
			// iterate the candidates and store the closest waypoint group...
			
			if( waypointGroupCandidates.Count == 1 ) {
				// A single candidate is taken whatever its distance.
				roamingWaypointGroup = waypointGroupCandidates[ 0 ];
				
			} else if( waypointGroupCandidates.Count > 1 ) {
				float minDistance = Mathf.Infinity;
				foreach( var candidateGroup in waypointGroupCandidates ) {
					var distance = closestWaypointDistanceSqr( candidateGroup, transform.position );
					if( distance < minDistance ) {
						minDistance = distance;
						roamingWaypointGroup = candidateGroup;
					}
				}
			}
		}
		
		// if a valid waypoint group has been found, setup this object to work with it...
		
		if( roamingWaypointGroup != null ) {	
			var waypointGroup = roamingWaypointGroup.GetComponent<DemoWaypointGroupALRITRA>();
			if( waypointGroup != null ) {	
				waypointGroup.waypointFollower = gameObject;
			}
			
			List<Transform> waypointList = new List<Transform>();
			foreach( Transform waypoint in roamingWaypointGroup.transform ) {
				if( waypoint != null && waypoint.CompareTag( "Waypoint" ) ) {
					waypointList.Add( waypoint );
				}
			}
			
			if( waypointList.Count > 0 ) {
				// Sorting by name sets the route order, so the child names define the path.
				waypointList.Sort( CompareTransformsByName );
				roamingWaypoints = waypointList.ToArray();
			}
		}
	}
}
