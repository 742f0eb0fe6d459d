using System.Collections;
using UnityEngine;

// This is a derivation of the standard casting responder, with customization for
// robot characters.
[AddComponentMenu( "" )]
public class FB_CastingResponder_MageRobot : MageRobotResponderBase
{
	// -- Private interface --

	private delegate void UpdateDelegate();

	private UpdateDelegate updateDelegate;

	private EffectResponderImplantALRITRA liveSpellCaster;
	private GameObject liveSpellObject;
	private Transform liveMissileTransform;
	
	private float startTime;
	private float elapsedTime;
	private float totalAnimDuration;
	private float warmupDuration;
	
	protected override void Start ()
	{
		startTime = Time.time;
	}

	void LateUpdate ()
	{
		elapsedTime = Time.time - startTime;
		
		// updateDelegate is only assigned in BeginEffectResponse, so LateUpdate assumes that call
		// has already happened on this instance.
		updateDelegate();		
	}
	
	private void Update_DoNothing ()
	{
	}
	
	// -- Public properties --
	
	public float igniteDelay = 1.00f;
	public float releaseDelay = 2.18f;

	// A pause at the start of the spell for dramatic effect.
	public float dramaticPause;
	
	// This is the time for the character to transition back and forth from the 'basic stance'.
	public float continueDelay = 0f;

	public override void BeginEffectResponse (
		EffectResponderImplantALRITRA implant,
		GameObject target,
		GameObject effect )
	{
		liveSpellCaster = implant;
		liveSpellObject = effect;
		
		liveSpellCaster.DisengageCharacterMotor();
		
		// The spell animation duration is a constant, so we can avoid having to wait for it to resolve.
		// Also, our dramatic pause is built-in as a delay in this responder, but still needs to be
		// accounted for in the total warmup time.
		const float armsAnimDuration = 0.50f;
		totalAnimDuration = armsAnimDuration;
		// With the fixed 0.50 arm duration, a dramaticPause of 1.0 gives a warmup of 1.5 seconds,
		// and the motor is re-engaged after that.
		warmupDuration = totalAnimDuration + dramaticPause;
		
		// The warmupDuration should not be zero for anim to work
		if (warmupDuration > 0f)
		{
			liveSpellCaster.BeginWarmupPhase( effectName, liveSpellObject, warmupDuration );
		}

		// These delays are counted from the BeginEffectResponse call, not from the end of
		// dramaticPause, so igniteDelay and releaseDelay already include the pause.
		Invoke( "Continue_CALLBACK", continueDelay );
		Invoke( "igniteFireball_CALLBACK", igniteDelay );
		Invoke( "releaseFireball_CALLBACK", releaseDelay );
		
		endEffectDestroyDelay = 1.0f;
		
		// The gesture starts waving after dramaticPause and stops at releaseDelay, so the arm
		// animation follows the same release timing as the event.
		StartCoroutine( Gesture_Routine( dramaticPause, releaseDelay ) );
		
		// Allow subsequent updates, including LIVE updates for when the dramatic pause has expired.
		updateDelegate = Update_Active;
	}
	
	public override void InterruptEffectResponse( EffectResponderImplantALRITRA implant )
	{
		if (liveSpellCaster != null)
		{
			liveSpellCaster.EngageCharacterMotor();
		}

		base.InterruptEffectResponse( implant );

		// Keeps Update_Active from ending the warmup or re-engaging the motor a second time, and
		// the Invokes from continuing, igniting or releasing the interrupted spell.
		updateDelegate = Update_DoNothing;
		CancelInvoke();
	}

	public override Transform GetConstraintTransform (
		EffectResponderImplantALRITRA implant,
		string constraintName )
	{
		// Using this legacy FIREBALL anchor to be compatible with other old assets
		if (constraintName == "FireBall Anchor")
		{
			// This is the right hand mount
			return implant.transform.Find( HierarchyPath.RightHandMount );
		}
		
		return null;
	}

	public override bool SetMissileTransform ( EffectResponderImplantALRITRA implant, Transform missileTransform )
	{
		liveMissileTransform = missileTransform;
		return true;
	}

	void Update_Active ()
	{
		// The end of warmup and the re-engaging of the motor happen once; switching to
		// Update_DoNothing keeps them from repeating.
		if (elapsedTime > warmupDuration)
		{
			if (warmupDuration > 0f)
			{
				liveSpellCaster.EndWarmupPhase( effectName, liveSpellObject );
			}

			liveSpellCaster.EngageCharacterMotor();

			updateDelegate = Update_DoNothing;
		}
	}

	private void Continue_CALLBACK ()
	{
		// This allows the spell effect to take action over it's internal timer, if desired.
		liveSpellObject.SendMessage( "OnContinueEffect", SendMessageOptions.DontRequireReceiver );
	}
	
	// This makes sense when the fireball is manufactured, but grows after the warmup duration.
	private void igniteFireball_CALLBACK ()
	{
		liveSpellCaster.ManufactureActionEvent();
	}
	
	// This makes sense when the release should occur as a hard-coded event.
	private void releaseFireball_CALLBACK ()
	{
		liveSpellCaster.ManufactureReleaseEvent();
	}
	
	private IEnumerator Gesture_Routine ( float delay, float release )
	{
		Animator mecanim = liveSpellCaster.GetComponent<Animator>();

		float waving = -0.5f;

		float lookAtWeight = 0;

		// From here on, release is an absolute time and is compared against Time.time.
		release += Time.time;
		
		liveSpellCaster.SetLookAtProcessingStatus( true );

		Transform coi = liveSpellCaster.transform.Find( HierarchyPath.RightHandMount );
		
		yield return new WaitForSeconds( delay );

		mecanim.SetBool( "Wave", true );
		mecanim.SetFloat( "Waving", waving );
		liveSpellCaster.SetLookAtValues( coi.position, lookAtWeight );
		
		while (Time.time < release)
		{
			// Both values climb at 0.75 per second toward 0.8: waving goes from -0.5 to 0.8 in
			// about 1.73 seconds, and the look weight goes from 0 to 0.8 in about 1.07 seconds.
			waving = Mathf.MoveTowards( waving, 0.8f, Time.deltaTime * 0.75f );
			lookAtWeight = Mathf.MoveTowards( lookAtWeight, 0.8f, Time.deltaTime * 0.75f );

			// This needs to be constantly refreshed, otherwise there is a feedback loop
			// when the effect matches the goal and line of sight thresholds in the receiver.
			liveSpellCaster.SetLookAtValues( coi.position, lookAtWeight );
		
			mecanim.SetFloat( "Waving", waving );
			
			yield return null;
		}

		mecanim.SetBool( "Wave", false );
		
		lookAtWeight = 0.8f;
		
		Vector3 coi_pos = Vector3.zero;
		
		// Keep the missile in focus until dismissed
		while (liveMissileTransform != null)
		{
			coi_pos = liveMissileTransform.position;
			liveSpellCaster.SetLookAtValues( coi_pos, lookAtWeight );
			yield return null;
		}
		
		// Fade out from last recorded call-of-interest position
		if (coi_pos != Vector3.zero)
		{
			// The weight falls at 2 per second, so a fade from 0.8 takes about 0.4 seconds.
			lookAtWeight = Mathf.MoveTowards( lookAtWeight, 0f, Time.deltaTime * 2 );
			
			while (lookAtWeight > 0f)
			{
				liveSpellCaster.SetLookAtValues( coi_pos, lookAtWeight );
				
				lookAtWeight = Mathf.MoveTowards( lookAtWeight, 0f, Time.deltaTime * 2 );
			
				yield return null;
			}
		}

		// Look-at processing is released only when the routine runs to the end.
		liveSpellCaster.SetLookAtProcessingStatus( false );
	}
}
