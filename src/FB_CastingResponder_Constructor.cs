/*
 * Times a fireball cast on the implant. BeginEffectResponse disengages the motor and, if the pause
 * plus the spell's casting duration is positive, starts a warmup phase; it then sets
 * Update_Preroll. After dramaticPause, Update_Preroll sends OnContinueEffect and schedules the
 * arm-lift, ignite, release and arm-lower callbacks. Update_Live ends the warmup and re-engages
 * the motor once warmupDuration has passed since startTime. Arm lifting and lowering go through
 * the base class's summoning-clip helpers.
 */
using UnityEngine;

[AddComponentMenu("")]
public class FB_CastingResponder_Constructor : ConstructorResponderBase
{
	delegate void UpdateDelegate();

	float armLiftDuration = 0.4f;
	float armLowerDuration = 0.2f;

	// serialized attributes:
	public float dramaticPause;

	// private attributes:
	UpdateDelegate updateDelegate;

	EffectResponderImplantALRITRA liveSpellCaster;
	GameObject liveSpellObject;
	float startTime;
	float elapsedTime;

	float warmupDuration;


	// message processing:
	public override void BeginEffectResponse (EffectResponderImplantALRITRA implant, GameObject target, GameObject effect)
	{
		liveSpellCaster = implant;
		liveSpellObject = effect;

		// For example, a pause of 0.5 and a casting duration of 2 give 2.5 seconds, measured from
		// startTime just like dramaticPause.
		warmupDuration = dramaticPause + GetCastingDuration(liveSpellObject);

		liveSpellCaster.DisengageCharacterMotor();

		if (warmupDuration > 0)
		{
			liveSpellCaster.BeginWarmupPhase(effectName, liveSpellObject, warmupDuration);
		}

		startTime = Time.time;
		updateDelegate = Update_Preroll;
	}


	// messages from constructor framework
	public override Transform GetConstraintTransform(EffectResponderImplantALRITRA implant, string constraintName)
	{
		switch (constraintName)
		{
			case "FireBall Anchor":
			{
				return implant.transform.Find(HierarchyPath.RightHandMount);
			};

			case "Casting Anchor":
			{
				return implant.transform.Find(HierarchyPath.BaseAnchor);
			};
		}

		return null;
	}

	public override void InterruptEffectResponse (EffectResponderImplantALRITRA implant)
	{
		if (liveSpellCaster != null)
		{
			liveSpellCaster.EngageCharacterMotor();
		}

		// Before the base lowers the arm, so that its cleanup stays scheduled: the pending arm,
		// ignite and release callbacks of the interrupted spell don't fire.
		CancelInvoke();
		base.InterruptEffectResponse(implant);
		// Parks the update loop so that ending the warmup and re-engaging the motor do not fire
		// again after the interrupt.
		updateDelegate = Update_DoNothing;
	}

	// unity methods:
	protected override void Start()
	{
		if (updateDelegate == null)
		{
			updateDelegate = Update_DoNothing;
		}
	}


	void LateUpdate()
	{
		elapsedTime = Time.time - startTime;
		updateDelegate();
	}


	// update methods:
	void Update_DoNothing()
	{
	}


	void  Update_Preroll()
	{
		if (elapsedTime > dramaticPause)
		{
		// kick off the next response phase
			liveSpellObject.SendMessage("OnContinueEffect", SendMessageOptions.DontRequireReceiver);
			updateDelegate = Update_Live;

		// setup animaction callbacks
			Invoke("liftArm_CALLBACK", 1.5f - armLiftDuration);
			Invoke("igniteFireball_CALLBACK", 1.5f);
			Invoke("releaseFireball_CALLBACK", 2.0f);
			Invoke("lowerArm_CALLBACK", 2.1f);
		}
	}


	void Update_Live()
	{
		if (elapsedTime > warmupDuration)
		{
			if (warmupDuration > 0)
			{
				liveSpellCaster.EndWarmupPhase(effectName, liveSpellObject);
			}

			liveSpellCaster.EngageCharacterMotor();
			updateDelegate = Update_DoNothing;
		}
	}


	static float GetCastingDuration(GameObject spellObject)
	{
		SpellEffectALRITRA spellEffect = spellObject.GetComponent<SpellEffectALRITRA>();
		// Zero when the effect has no SpellEffectALRITRA, so only the dramatic pause counts toward
		// the warmup.
		return (spellEffect != null) ? spellEffect.castingDuration : 0;
	}


	void  liftArm_CALLBACK()
	{
		LiftRightArm(liveSpellCaster, armLiftDuration);
	}


	void  lowerArm_CALLBACK()
	{
		LowerRightArm(armLowerDuration);
	}


	void  igniteFireball_CALLBACK()
	{
		liveSpellCaster.ManufactureActionEvent();
	}


	void  releaseFireball_CALLBACK()
	{
		liveSpellCaster.ManufactureReleaseEvent();
	}
}
