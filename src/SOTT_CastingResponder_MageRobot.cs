using System.Collections;
using UnityEngine;

// This is a derivation of the standard casting responder, with customization for
// robot characters.
[AddComponentMenu( "" )]
public class SOTT_CastingResponder_MageRobot : MageRobotResponderBase
{
	// -- Private interface --

	public float verticalScale = 1f;
	public float radialScale = 1f;
	public Vector3 ringCenterOffset = Vector3.zero;

	private delegate void UpdateDelegate();
	
	private UpdateDelegate updateDelegate;

	private EffectResponderImplantALRITRA liveSpellCaster;
	private GameObject liveSpellTarget;

	private GameObject liveSpellObject;

	private float warmupDuration;
	private float castingDuration;
	
	private float startTime;
	private float elapsedTime;

	[System.Serializable]
	public class SOTT_CinemaCamera
	{
		public bool enable;
		public float heightOffset;			// relative to the casting wizard, offsetting by bumps will change the cam height
		public float distanceOffset;		// relative to the casting wizard might need to debounce this value by bumps in order to help the camera fit in the caster's facing
		public AnimationCurve dampeningCurve;
	}
	public SOTT_CinemaCamera cinematicCamera;

	private Transform casterCam_xfm;
	private Transform cinemaCam_xfm;
	private Transform cinemaCam_root;
	private Transform cinemaCam_tracked;

	// A pause at the start of the spell for dramatic effect.
	public float dramaticPause;

	public float igniteTime;
	public float releaseTime;

	public override void BeginEffectResponse (
		EffectResponderImplantALRITRA implant,
		GameObject target,
		GameObject effect )
	{
		liveSpellCaster = implant;
		liveSpellTarget = target;
		liveSpellObject = effect;
		
		castingDuration = GetCastingDuration( liveSpellObject );
		// This is the same value as castingDuration plus dramaticPause, so the routine's two waits
		// add up to warmupDuration.
		warmupDuration = dramaticPause + GetCastingDuration( liveSpellObject );
		
		// At the moment this responder does not attempt to overlap with another (like the dash attack),
		// so we can be as blunt as we want.
		liveSpellCaster.DisengageCharacterMotor();

		Animator mecanim = implant.GetComponent<Animator>();
		
		if (mecanim != null)
		{
			mecanim.SetBool( "ReachUp", true );
		}

		// The warmupDuration should not be zero for anim to work
		if (warmupDuration > 0f)
		{
			liveSpellCaster.BeginWarmupPhase( effectName, liveSpellObject, warmupDuration );
		}

		StartCoroutine( Casting_Routine() );
	}

	public override Transform GetConstraintTransform (
		EffectResponderImplantALRITRA implant,
		string constraintName )
	{
		if (constraintName == "Missile Launch Anchor")
		{
			// We need a hard declaration because this effect aligns the visual caster with
			// a laucnhing missile - which is constant when the hand is carrying the projectile;
			// It simlifies the execution of this responder if we can simply say "at warmup phase,
			// get this transform" - works great until the caster decides to shift into a different
			// guarding or ready stance mid-warmup.
			return implant.transform.Find( HierarchyPath.RightHandMount );
		}
		else if (constraintName == "Casting Anchor")
		{
			return implant.transform.Find( HierarchyPath.BaseAnchor );
		}
		
		return null;
	}

	public override void InterruptEffectResponse ( EffectResponderImplantALRITRA implant )
	{
		if (implant != null)
		{
			implant.EngageCharacterMotor();
		}

		base.InterruptEffectResponse( implant );
		
		// Stopping all coroutines also ends the cinema camera tracking; cancelling the Invokes keeps
		// ignite and release from firing for the interrupted spell.
		StopAllCoroutines();
		CancelInvoke();
	}

	public override bool ModifyEffectParameters(EffectResponderImplantALRITRA implant, object paramObject)
	{
		if (paramObject is SparksOfTheTempest.SOTT_Parameters)
		{
			SparksOfTheTempest.SOTT_Parameters data = paramObject as SparksOfTheTempest.SOTT_Parameters;

			// A scale of 0.001 or less leaves the effect's own value as it is, so a zero setting
			// can never collapse the ring.
			if (verticalScale > 0.001f) data.verticalScale *= verticalScale;
			if (radialScale > 0.001f) data.radialScale *= radialScale;

			data.ringCenterOffset += ringCenterOffset;
			return true;
		}

		return false;
	}

	// When completing the sequence immediately destroy any cinema cam behaviors.
	public override void EndEffectResponse(EffectResponderImplantALRITRA implant)
	{
		// The cinema camera is torn down in OnDestroy, after endEffectDestroyDelay has passed.
		Destroy( gameObject, endEffectDestroyDelay );
	}

	// Incase something goes wrong and we need a back-up teardown.
	void OnDestroy ()
	{
		DestroyCinemaCam();
	}

	private IEnumerator Casting_Routine ()
	{
		yield return new WaitForSeconds( dramaticPause );

		// This is a broadcast-style notification for the running spell effect to accept.
		liveSpellObject.SendMessage( "OnContinueEffect", SendMessageOptions.DontRequireReceiver );
		
		// These Invoke times are counted from the end of dramaticPause, unlike in the fireball
		// responder, where they are counted from the start.
		Invoke( "igniteFireball_CALLBACK", igniteTime );
		Invoke( "releaseFireball_CALLBACK", releaseTime );

		yield return new WaitForSeconds( castingDuration );

		if (warmupDuration > 0f)
		{
			liveSpellCaster.EndWarmupPhase( effectName, liveSpellObject );
		}

		liveSpellCaster.EngageCharacterMotor();
	}

	private static float GetCastingDuration ( GameObject spellObject )
	{
		SpellEffectALRITRA sfx = spellObject.GetComponent< SpellEffectALRITRA >();
		
		return (sfx != null ? sfx.castingDuration : 0f);
	}

	// Controlling the cinema camera means having to synchronize a number of events
	// such as the igniting of the magic, animation state transitions, tracking speeds,
	// and looking for oibjects of interest all within the realm of an animation. 
	private void igniteFireball_CALLBACK ()
	{
		// This makes sense when the fireball is manufactured, but grows after the warmup duration.
		liveSpellCaster.ManufactureActionEvent();

		// Cloning the Main Camera affords for cameras attached to the character at some point.
		if (cinematicCamera.enable && liveSpellCaster.GetActiveEffectCountByName( effectName ) <= 1)
		{
			CreateCinemaCam();
		}
	}
		
	// This makes sense when the release should occur as a hard-coded event.
	private void releaseFireball_CALLBACK ()
	{
		// If using a scaled, logical difficulty system or something like a hit-based threshold, this is
		// one possible location to determine if the warmup should be extended.
		liveSpellCaster.ManufactureReleaseEvent();
		
		Animator mecanim = liveSpellCaster.GetComponent<Animator>();
		
		if (mecanim != null)
		{
			mecanim.SetBool( "ReachUp", false );
		}
	}

	private void CreateCinemaCam ()
	{
		Camera mainCamera = findCasterCamera( liveSpellCaster.gameObject );
		
		if (mainCamera != null)
		{
			Camera cinemaCam = cloneCinemaCamera( mainCamera );

			// Get the forward direction of the targeted spell caster.
			cinemaCam_root = liveSpellCaster.transform.Find( HierarchyPath.BaseAnchor );
			casterCam_xfm = mainCamera.transform;
			cinemaCam_xfm = cinemaCam.transform;

			// It may be more efficient to use a cached reference to the camera for better
			// proformance, if that's the kind of thing we're looking for.
			StartCoroutine( CinemaCam_Routine() );
		}
	}
	
	private void DestroyCinemaCam ()
	{
		if (cinemaCam_xfm != null)
		{
			// This also stops the casting routine, so if it is still running, EndWarmupPhase and
			// EngageCharacterMotor do not happen here.
			StopAllCoroutines();
			
			// The final orbit may play badly with the sway of the coat or scarf.
			Destroy( cinemaCam_xfm.gameObject, 3.5f );
		}
	}

	// Find the standard camera in the demo scene.
	private static Camera findCasterCamera ( GameObject caster )
	{
		return Camera.main;
	}
	
	// Arbitrary cameras are not eligible for cinema-cam mode because the controller probably depends on
	// physically attached joints, but in theory this could be extended such that special cameras can specify
	// their own leader as a means of recording magical effects.
	private static Camera cloneCinemaCamera ( Camera cam )
	{
		// The clone copies every component of the main camera, so the steps below turn off the
		// parts that would conflict.
		GameObject copy_go = Instantiate( cam.gameObject );
		
		if (copy_go != null)
		{
			Camera copy_cam = copy_go.GetComponent<Camera>();
			
			if (copy_cam != null)
			{
				// Only one AudioListener should be active in a scene; the clone's listener is
				// disabled so the original keeps that role.
				AudioListener listener = copy_cam.GetComponent<AudioListener>();
				
				// Disable all the listeners
				if (listener != null)
				{
					listener.enabled = false;
				}

				// Main automatically becomes secondary, so it can't exist anymore.
				copy_cam.tag = "Untagged";
				
				// Higher compared to orignal main.camera depth.
				copy_cam.depth += 1;

				// The cinema will completely take over the view from the gameplay camera,
				// so it's desirable to disable autonomous controllers.
				DemoCameraAvatarTracker autoTrack = copy_cam.GetComponent<DemoCameraAvatarTracker>();
				if (autoTrack) autoTrack.enabled = false;
			}
			
			return copy_cam;
		}
		
		return null;
	}

	// General camera control: maintain a basic offset behind the caster, then use relative angles
	// to the forward facing direction of the caster to manipulate the look-at.
	private IEnumerator CinemaCam_Routine ()
	{
		cinemaCam_xfm.position = casterCam_xfm.position;
		cinemaCam_xfm.rotation = casterCam_xfm.rotation;

		// The routine waits each frame until an object of interest exists; the camera stays at the
		// main camera's pose until then.
		while (ALRITRACore.ObjectOfInterest == null)
		{
			 yield return null;
		}

		cinemaCam_tracked = ALRITRACore.ObjectOfInterest.transform;

		Vector3 aimVector = (cinemaCam_root.position - liveSpellTarget.transform.position);
		// The aim is kept flat so that distanceOffset moves the camera horizontally and
		// heightOffset alone sets its height.
		aimVector.y = 0f;
		aimVector.Normalize();

		// Alternatively we could look at forward vector.
		Vector3 updatedPos = cinemaCam_root.position + cinematicCamera.distanceOffset * aimVector;
		updatedPos.y += cinematicCamera.heightOffset;

		cinemaCam_xfm.position = updatedPos;
		cinemaCam_xfm.LookAt(cinemaCam_tracked.position);

		yield return null;

		while (cinemaCam_tracked != null)
		{
			// AIM: point at the tracked object of interest

			Quaternion camRot = cinemaCam_xfm.rotation;
			Quaternion lookAtRot = Quaternion.LookRotation(cinemaCam_tracked.position - cinemaCam_xfm.position);

			// Compute dampening bias multiplier
			float angle = Quaternion.Angle(camRot, lookAtRot);
			// The curve maps the remaining angle in degrees to a turn rate, so a curve shape that
			// rises with angle makes the camera catch up faster on large misalignments.
			float bias = cinematicCamera.dampeningCurve.Evaluate(angle);

			// Lerp into place
			cinemaCam_xfm.rotation = Quaternion.Slerp(camRot, lookAtRot, bias * Time.smoothDeltaTime);

			yield return null;
		}
	}
}
