using UnityEngine;

// This is a derivation of the standard casting responder, with customization for
// robot characters.
[AddComponentMenu( "" )]
public class ROF_CastingResponder_MageRobot : MageRobotResponderBase
{
	// -- Private interface --

	private delegate void UpdateDelegate();
	
	private UpdateDelegate updateDelegate;
	
	private float beginTime;
	private float elapsedTime;

	[System.NonSerialized]
	public Transform rightHandMount;
	
	private EffectResponderImplantALRITRA liveSpellCaster;
	private GameObject liveSpellObject;

	private float warmupDuration;
	
	void LateUpdate ()
	{
		elapsedTime = Time.time - beginTime;
		
		updateDelegate();
	}
	
	private void Update_DoNothing ()
	{
	}
	
	private void Update_Preroll ()
	{
		// The spell effect is told to continue only after dramaticPause, and this happens once
		// because the update moves on to Update_Live.
		if (elapsedTime > dramaticPause)
		{
			// This is a broadcast-style notification for the running spell effect to accept.
			liveSpellObject.SendMessage( "OnContinueEffect", SendMessageOptions.DontRequireReceiver );
			
			updateDelegate = Update_Live;
		}
	}
	
	private void Update_Live ()
	{
		// If the spell remains in warmup for the final 0.50 seconds, exercise 'normal' routines to
		// begin a transition back to the starting position.
		if (elapsedTime > warmupDuration - 0.50f)
		{
			// Turn off manual animation state, toggle gravity, and enable
			// precedence for the state machine to wind back to basic stance.
			Animator mecanim = liveSpellCaster.GetComponent<Animator>();

			if (mecanim != null)
			{
				mecanim.SetBool( "CrouchAndReach", false );

				liveSpellCaster.EngageCharacterMotor();
			}
		}

		// Wait for the warmup period to complete.
		if (elapsedTime > warmupDuration)
		{
			if (warmupDuration > 0f)
			{
				liveSpellCaster.EndWarmupPhase( effectName, liveSpellObject );
			}

			updateDelegate = Update_DoNothing;
		}
	}

	// A pause at the start of the spell for dramatic effect.
	public float dramaticPause;
	
	public float armUpDuration;

	public override void BeginEffectResponse( EffectResponderImplantALRITRA implant, GameObject target, GameObject effect )
	{
		liveSpellCaster = implant;
		liveSpellObject = effect;
		
		// The dramatic pause is part of the warmup, and keying off the missle effect duration
		// assures it will last as long as this spell needs it to.
		warmupDuration = dramaticPause + GetCastingDuration( liveSpellObject );
		
		// Capture in case another response needs it.
		rightHandMount = liveSpellCaster.transform.Find( HierarchyPath.RightHandMount );
		
		// At the moment this responder does not attempt to overlap with another (like the dash attack),
		// so we can be as blunt as we want.
		liveSpellCaster.DisengageCharacterMotor();
		
		Animator mecanim = implant.GetComponent<Animator>();
		
		if (mecanim != null)
		{
		    mecanim.SetBool( "CrouchAndReach", true );
		}
		
		// The warmupDuration should not be zero for anim to work
		if (warmupDuration > 0f)
		{
			liveSpellCaster.BeginWarmupPhase( effectName, liveSpellObject, warmupDuration );
		}

		// Timing starts after the warmup has begun; LateUpdate measures elapsed time from here.
		beginTime = Time.time;
		
		// Move onto the dramatic pause before signalling live effects begin.
		updateDelegate = Update_Preroll;
	}
	
	public override void InterruptEffectResponse ( EffectResponderImplantALRITRA implant )
	{
		Animator mecanim = liveSpellCaster != null ? liveSpellCaster.GetComponent<Animator>() : null;
		
		if (mecanim != null)
		{
		    mecanim.SetBool( "CrouchAndReach", false );
		}
		
		if (liveSpellCaster != null)
		{
			liveSpellCaster.EngageCharacterMotor();
		}

		base.InterruptEffectResponse( implant );
		
		updateDelegate = Update_DoNothing;
	}

	protected override void Start ()
	{
		// This check keeps Start from replacing a delegate already set by a BeginEffectResponse
		// that ran before Start.
		if (updateDelegate == null)
		{
			updateDelegate = Update_DoNothing;
		}
	}
	
	private static float GetCastingDuration ( GameObject spellObject )
	{
		RingOfFire rofx = spellObject.GetComponent< RingOfFire >();
		
		return (rofx != null ? rofx.castingDuration : 0f);
	}
}
