/*
 * Flies a missile toward a target and reports how the flight ends. Start either waits for an
 * outside OnMissileEngage call or engages after launchDelay. Engaging resolves the target and
 * heading, sends OnMissileLaunch, and starts a per-frame guidance coroutine plus any configured
 * fizzle checks. Impact or fizzle stops every coroutine, sets isExploded, and sends
 * OnMissileImpact or OnMissileFizzle with the position and rotation, plus the velocity for
 * impacts.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("ReadyMade FX/Missiles/Seeker Drive")]
public class SeekerDriveALRITRA : MissileDriveALRITRA {
	public GameObject missileTarget;
	public AnimationCurve precisionCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
	public Transform aimTransform;					// optional transform, we copy it's forward vector, don't parent to this transform unless you want to wipeOut your childen
	

// private state variables:
	protected float startingTime;
	protected float launchTime;
	protected bool isLaunched;
	protected bool isExploded;
	
	protected GameObject liveMissileTarget;
	protected COIImplantBaseALRITRA liveTargetCOI;				// cached if availble
	
	protected Vector3 liveMissileDirection;
	protected float liveMissileSpeed;
	
	
	protected override void Start()
	{
	// reset state:
		isLaunched = false;
		isExploded = false;
		
		startingTime = Time.time;
		launchTime = startingTime;
		
		if (!waitForLaunchMessage)
		{
			StartCoroutine(LaunchDelay_Routine(launchDelay));
		}
	}
	
	
	protected virtual void EngagePrimaryFlightControl()
	{
		// Virtual, so a subclass can replace guided flight with its own steering.
		StartCoroutine(GuidedFlight_Routine());
	}
	
	
	IEnumerator GuidedFlight_Routine()
	{
		// The precision curve's elapsed time counts from when guidance begins.
		float startTime = Time.time;

		while (true)
		{
			SteerTowardsTargetPosition(GetTargetCOI(), Time.time - startTime);
			yield return null;
		}
	}
	
	
	IEnumerator LaunchDelay_Routine(float delay)
	{
		if (delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}

		OnMissileEngage(null);
	}
	
	
	IEnumerator TestDurationFizzle_Routine()
	{
		float startTime = Time.time;

		while (true)
		{
			if ((Time.time - startTime) > fizzleConditions.maxDuration)
				break;
			
			yield return null;
		}
		
		SendFizzleMessage();
	}
	
	
	IEnumerator TestDistanceFizzle_Routine()
	{
		Vector3 startingPosition = transform.position;
		// Comparing squared distances avoids a square root each frame; a maxDistance of 20 is
		// compared against 400.
		float maxDistanceSq = fizzleConditions.maxDistance * fizzleConditions.maxDistance;

		while (true)
		{
			float distSq = (transform.position - startingPosition).sqrMagnitude;
			if (distSq > maxDistanceSq)
				break;
			
			yield return null;
		}
		
		SendFizzleMessage();
	}
	
	
	IEnumerator TestLostTargetFizzle_Routine()
	{
		while (true)
		{
			if (liveMissileTarget == null)
				break;
			
			yield return null;
		}
		
		SendFizzleMessage();
	}


// ------------------------------------------------------------------
	public void OnMissileEngage(GameObject targetOverride)
	{
		// A second engage is ignored, so the delay routine and an outside launch message cannot
		// both launch the missile.
		if (isLaunched)
			return;
		
		launchTime = Time.time;
		isLaunched = true;
		liveMissileSpeed = launchSpeed;
		
	// resolve targeting:
		ResolveLaunchTargeting(targetOverride);
		ResolveLaunchAiming();
		
		SendLaunchMessage();

	// error handling
		if (liveMissileTarget == null)
		{
			Debug.LogWarning(GetType().Name + ": Cannot seek a target, liveMissileTarget is null. => " + name);
		}
		
	// begin the missile's control systems:
		EngagePrimaryFlightControl();
		
	// additional smarts for fizzling:
		if (fizzleConditions.maxDuration > 0)
		{
			StartCoroutine(TestDurationFizzle_Routine());
		}

		if (fizzleConditions.maxDistance > 0)
		{
			StartCoroutine(TestDistanceFizzle_Routine());
		}
		
		if(fizzleConditions.onLostTarget)
		{
			StartCoroutine(TestLostTargetFizzle_Routine());
		}
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if (!isLaunched || isExploded)
			return;
		
		float elapsedTime = Time.time - launchTime;
		// Example: for a missile launched at 3.0 s, a contact at 3.3 s is ignored and one at 3.6 s
		// counts.
		if (elapsedTime < 0.5f)
		{
			// by pass initial state to ensure initialization & correct startup
			return;
		}

		SendImpactMessage(other);
	}
	
	
	void OnCollisionEnter(Collision collision)
	{
		if (!isLaunched || isExploded)
			return;
		
		float elapsedTime = Time.time - launchTime;
		if (elapsedTime < 0.5f)
		{
			// by pass initial state to ensure initialization & correct startup
			return;
		}

		SendImpactMessage(collision.collider);
	}
	
	
	protected void SendLaunchMessage()
	{
		SendMessage("OnMissileLaunch", SendMessageOptions.DontRequireReceiver);
	}
	
	
	protected void SendFizzleMessage()
	{
		// Stopping all coroutines ends guidance and the other fizzle checks, and isExploded blocks
		// any later impact.
		StopAllCoroutines();
		isExploded = true;

		OnFizzleParams paramObject = new OnFizzleParams();
		paramObject.fizzlePosition = transform.position;
		paramObject.fizzleRotation = transform.rotation;

		SendMessage("OnMissileFizzle", paramObject, SendMessageOptions.DontRequireReceiver);
	}
	
	
	protected void SendImpactMessage(Collider other)
	{
		StopAllCoroutines();
		isExploded = true;
		
		OnImpactParams paramObject = new OnImpactParams();
		paramObject.impactedObject = other.gameObject;
		paramObject.impactPosition = transform.position;
		paramObject.impactRotation = transform.rotation;
		// The velocity at impact is the unit heading times the current speed.
		paramObject.impactVector = liveMissileDirection * liveMissileSpeed;

		SendMessage("OnMissileImpact", paramObject, SendMessageOptions.DontRequireReceiver);
	}


	protected void SteerTowardsTargetPosition(Vector3 targetPosition, float elapsed)
	{
		Vector3 transformPosition = transform.position;
		Vector3 toTargetDirection = targetPosition - transformPosition;
		toTargetDirection.Normalize();

		Vector3 steeringDirection = liveMissileDirection;

		// Precision blends the held heading with the direct line to the target: 0 keeps the
		// heading and 1 points straight at the target. With the default curve, precision rises
		// from 0 at flight start to 1 after one second. Example: heading (1,0,0), target direction
		// (0,0,1) and precision 0.25 give (0.75,0,0.25), which normalizes to about (0.95,0,0.32).
		float precision = precisionCurve.Evaluate(elapsed);
		precision = Mathf.Clamp01(precision);
		toTargetDirection *= precision;
		steeringDirection *= (1.0f - precision);

		liveMissileDirection = steeringDirection + toTargetDirection;
		liveMissileDirection.Normalize();

		// Moves by the smoothed frame time; at speed 10 and 0.02 s that is 0.2 units along the new
		// heading.
		transform.position = transformPosition + (liveMissileDirection * liveMissileSpeed * Time.smoothDeltaTime);
	}


	protected Vector3 GetTargetCOI()
	{
		if (liveMissileTarget != null)
		{
			// Prefers the target's centre-of-interest implant over its transform position; with no
			// target the world origin is returned.
			return (liveTargetCOI != null) ? liveTargetCOI.GetCOI() : liveMissileTarget.transform.position;
		}
		
		return Vector3.zero;
	}


// private utility methods:
	void ResolveLaunchTargeting(GameObject targetOverride)
	{
	// use the missile effect's target if nothing was assigned on SeekerDriveALRITRA
		if(targetOverride != null)
		{
			// An override target replaces the assigned one; otherwise the missile effect's target
			// is used only when none was assigned.
			missileTarget = targetOverride;
		}
		else if (missileTarget == null && missileEffect != null)
		{
			missileTarget = missileEffect.effectTarget;
		}
		
		liveMissileTarget = missileTarget;
		// The lookup runs once here and is cached, because GetTargetCOI is called every frame.
		liveTargetCOI = (liveMissileTarget != null) ? liveMissileTarget.GetComponentInChildren<COIImplantBaseALRITRA>() : null;
	}
	
	
	void ResolveLaunchAiming()
	{
		if (aimTransform != null)
		{
			liveMissileDirection = aimTransform.forward;
			
			// An aim helper under the missile is destroyed once its forward has been copied.
			if (aimTransform.IsChildOf(transform))
			{
				Destroy(aimTransform.gameObject);
				aimTransform = null;
			}
		}
		else
		{
			liveMissileDirection = transform.forward;
		}
		
		// Normalized so the steering blend and the impact velocity both start from a unit heading.
		liveMissileDirection.Normalize();
	}
	
}
