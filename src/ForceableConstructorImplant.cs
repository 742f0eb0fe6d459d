/*
 * Lets an explosion knock a character around with physics and then hands it back to its controls.
 * Start resolves the motor, CharacterController, rigidbody and a non-controller collider, then
 * disables the component. AddExplosionForce suspends the motor and controller, makes the rigidbody
 * dynamic and the collider solid while recording which of these it changed, plays a short hit pose
 * and applies the force. The next collision, or an outside RestoreControl call, undoes only the
 * recorded changes and resumes control.
 */
using UnityEngine;

[AddComponentMenu("ALRITRA Interop/Constructor/Forceable Constructor Implant")]
public class ForceableConstructorImplant : ForceableObjectImplantBaseALRITRA
{
	public GameObject characterMotor;		// optional
	public Collider physicalCollider;		// optional
	public Rigidbody forceableRigidbody;	// optional
	
	IMotorALRITRA liveMotor;
	CharacterController liveController;
	
	bool modifiedKinematic;
	bool modifiedTrigger;
	
	
// unity methods:
	void Start()
	{
		liveMotor = resolveCharacterMotor();
		if (liveMotor == null)
		{
			Debug.LogWarning(GetType().Name + ": Required IMotorALRITRA is missing. => " + name);
		}

		liveController = resolveCharacterController();

		if (forceableRigidbody == null)
		{
			forceableRigidbody = GetComponent<Rigidbody>();
		}

		if (physicalCollider == null)
		{
			// CharacterController derives from Collider, so it is skipped in order to pick the
			// first ordinary collider.
			Collider[] colliders = GetComponents<Collider>();
			for (int i = 0; i < colliders.Length; i++)
			{
				if (colliders[i] is CharacterController)
					continue;
				
				physicalCollider = colliders[i];
				break;
			}
		}
		
		enabled = false;
	}
	

// ForceableObjectImplantBaseALRITRA
	public override void AddExplosionForce(float power, Vector3 position, float radius, float upwardsMod, ForceMode mode)
	{
		// Without a rigidbody the force is ignored and nothing is suspended.
		if (forceableRigidbody != null)
		{
		// disable control components:
			if (liveMotor != null)
			{
				liveMotor.SetSuspendedState(true);
			}
			
			if (liveController != null)
			{
				liveController.enabled = false;
			}
			
			if (forceableRigidbody.isKinematic == true)
			{
				forceableRigidbody.isKinematic = false;
				modifiedKinematic = true;
			}
		
			if (physicalCollider != null && physicalCollider.isTrigger == true)
			{
				physicalCollider.isTrigger = false;
				modifiedTrigger = true;
			}
			
		// very simple hit motion
            Animation skeleton = GetComponent<Animation>();
			if (skeleton)
			{
				// The jump pose replaces whatever is playing at once, and walk_AE is queued to
				// start when the others finish.
				skeleton.CrossFadeQueued("jump_pose", 0.3f, QueueMode.PlayNow);
				skeleton.CrossFadeQueued("walk_AE", 0.3f, QueueMode.CompleteOthers);
			}
			
			forceableRigidbody.AddExplosionForce(power, position, radius, upwardsMod, mode);
		}
	}


// private helper methods:
	IMotorALRITRA resolveCharacterMotor()
	{
		GameObject motorObject = (characterMotor != null) ? characterMotor : gameObject;
		
		// The first MonoBehaviour implementing IMotorALRITRA is used.
		Component[] behaviors = motorObject.GetComponents(typeof(MonoBehaviour));
		for (int i = 0; i < behaviors.Length; i++)
		{
			IMotorALRITRA iMotor = behaviors[i] as IMotorALRITRA;
			if (iMotor != null)
			{
				return iMotor;
			}
		}

		return null;
	}

	// returns the CharacterController component of the implant
	CharacterController resolveCharacterController()
	{
         // Looks on the assigned motor object if there is one, otherwise on this object; the
         // result is null when no CharacterController is present.
         return (characterMotor != null) ? characterMotor.GetComponent<CharacterController>() : gameObject.GetComponent<CharacterController>();
     }
	
	
	void OnCollisionEnter(Collision collision)
	{
		// Reacts only while the collider is solid, which AddExplosionForce ensures before applying
		// the force.
		if (physicalCollider != null && physicalCollider.isTrigger == false)
		{
			RestoreControl();
		}
	}

	
	public override void RestoreControl()
	{
		// The flags keep the restore symmetric: a collider that was already solid or a body that
		// was already dynamic is left as it was found.
		if (physicalCollider != null && modifiedTrigger == true)
		{
			physicalCollider.isTrigger = true;
			modifiedTrigger = false;
		}
			
		if (forceableRigidbody != null && modifiedKinematic == true)
		{
			forceableRigidbody.isKinematic = true;
			modifiedKinematic = false;
		}
			
		if (liveController != null)
		{
			liveController.enabled = true;
		}
			
		if (liveMotor != null)
		{
			liveMotor.SetSuspendedState(false);
		}
	}

}
