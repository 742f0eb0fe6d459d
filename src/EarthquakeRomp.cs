/*
 * Runs a timed earthquake spell between a caster and a target, both resolved in Start to
 * EffectResponderImplantALRITRA components; if either is missing or invalid, the object destroys
 * itself. LateUpdate calls whichever phase method updateDelegate holds. The spell idles until
 * OnContinueEffect, then pauses tagged effects on the target. While active, it spawns ground step
 * and stomp effect groups whenever the target's event mask reports footsteps or a landing. Near
 * the end of duration it stomps, ends the effect on both responders and destroys itself. Caster
 * and target each work on their own copy of spellParameters.
 */
using UnityEngine;
using System;


//
// EFFECT GROUP: Earthquake Romp
//
[AddComponentMenu("")]
public class EarthquakeRomp : SpellEffectALRITRA
{
	//
	// INSPECTOR FIELDS: public, visible in inspector

	public LayerMask walkable;
	/// <summary>
	/// Seconds counted from Start, not from OnContinueEffect; with 20 the closing stomp comes at
	/// 19.5 s and the spell ends at 20 s.
	/// </summary>
	public float duration = 20f;
	/// <summary>
	/// When true, effects on the target carrying this object's tag are paused on activation and
	/// unpaused on deactivation.
	/// </summary>
	public bool suspendOtherFootstepFX = true;

	[Serializable]
	public class EQR_Parameters
	{
		public bool planarZodiacs = false;
		public bool cameraShakes = false;
		
		public float	globalScale	= 1f;
		public float	vocalPitch	= 1f;

		public bool	projectorZodiacs	= true;
		public bool	grunting			= true;
		public bool	dustClouds			= true;
		public bool	forces				= true;
		public bool	lights				= true;

		/// <summary>
		/// Copies every field, so both private copies start out equal to spellParameters as Awake
		/// leaves it.
		/// </summary>
		public void CopyFrom(EQR_Parameters other)
		{
			this.globalScale	= other.globalScale;
			this.vocalPitch		= other.vocalPitch;

			this.projectorZodiacs	= other.projectorZodiacs;
	 		this.planarZodiacs		= other.planarZodiacs;
			this.cameraShakes		= other.cameraShakes;
			this.grunting			= other.grunting;
			this.dustClouds			= other.dustClouds;
			this.forces				= other.forces;
			this.lights				= other.lights;
		}
	}

	/// <summary>
	/// Inspector template; in this class only Awake reads it, and responders and effect groups get
	/// the copies below instead.
	/// </summary>
	public EQR_Parameters spellParameters = new EQR_Parameters();
	/// <summary>
	/// Handed to the caster's ModifyEffectParameters and used only for the caster stomp; the target
	/// copy feeds the target's ModifyEffectParameters and every step and landing group.
	/// </summary>
	private EQR_Parameters casterSpellParameters = new EQR_Parameters();
	private EQR_Parameters targetSpellParameters = new EQR_Parameters();

	[Serializable]
	public class EQR_ChildEffects
	{
		public EQR_StepGroupBase	leftFootstepFX;
		public EQR_StepGroupBase	rightFootstepFX;
		public EQR_StepGroupBase	landingFX;

		public bool					hideChildEffects;
	}


	public EQR_ChildEffects					childEffects;


	//
	// INSPECTOR FIELDS: private, used by the effect internally

	[NonSerialized]	private EffectResponderImplantALRITRA	spellCaster		= null;
	[NonSerialized]	private EffectResponderImplantALRITRA	spellTarget	= null;

	[NonSerialized]	private float						startTime		= 0;
	[NonSerialized]	private float						elapsedTime		= 0;

	/// <summary>
	/// effectName plus " SC"; the target is validated, begun and ended under this name while the
	/// caster uses effectName, so Awake must run before Start resolves the target.
	/// </summary>
	[NonSerialized]	private string						specCondName	= null;

	[NonSerialized]	private Transform					leftFootAnchor	= null;
	[NonSerialized]	private Transform					rightFootAnchor	= null;
	[NonSerialized]	private Transform					landingAnchor	= null;
	[NonSerialized]	private Transform					castingAnchor	= null;

	//
	// UPDATE FUNCTION: performed once every frame update

	private delegate void UpdateDelegate ();
	private UpdateDelegate updateDelegate = null;


	//
	// BASE OVERRIDES: RealisticEffect, SpellEffectALRITRA and MonoBehaviour

	protected override void Awake()
	{	
		// Called after all objects are initialized but before any starts are performed.

		specCondName = effectName + " SC";

		// Duplicate spell parameters
		casterSpellParameters.CopyFrom(spellParameters);
		targetSpellParameters.CopyFrom(spellParameters);
	}

	protected override void Start() 
	{
		// Called before effect is about to be launched.

		base.Start();
		
		// A mask of 0 means none was set in the inspector, so the default walkable mask is used
		// for every ground sample.
		if (walkable == 0) walkable = ALRITRACore.GetWalkableLayerMask();

		// Resolve spell casters

		spellCaster = ResolveSpellCaster();
		spellTarget = ResolveSpellTarget();

		// With either responder missing, OnBeginEffect is never called, and the empty postroll
		// phase keeps OnSpellDeactivate from running.
		if (spellCaster == null || spellTarget == null)
		{
			UnityEngine.Object.Destroy(this.gameObject);
			// Destroy is deferred, so LateUpdate still runs this frame and needs a delegate.
			updateDelegate = Update_Postroll;
			return;
		}

		// Initialize spell

		startTime	= Time.time;
		elapsedTime	= 0;

		spellCaster.OnBeginEffect(effectName, effectTarget, gameObject);
		// When caster and target are the same responder, it is begun only once, under effectName.
		if (spellTarget != spellCaster)
			spellTarget.OnBeginEffect(specCondName, null, gameObject);

		// A phase that OnContinueEffect already set is kept, so a continue arriving before Start
		// is not overwritten.
		if (updateDelegate == null)
			updateDelegate = Update_WaitForContinue;
	}

	protected override void LateUpdate()
	{
		// Recomputed before each phase runs, so every phase compares against time since Start.
		elapsedTime = Time.time - startTime;
		updateDelegate();
	}


	/// <summary>
	/// Starts the active sequence: a stomp at the caster now, a stomp at the target half a second
	/// later when they differ, and Update_Preroll on the next LateUpdate.
	/// </summary>
	public void OnContinueEffect()
	{
		LaunchStompFX_Caster();
			
		// Invoke finds the method by its name string, so renaming LaunchStompFX_Target_CALLBACK
		// requires changing this string too.
		if (spellTarget != spellCaster)
			Invoke("LaunchStompFX_Target_CALLBACK", 0.5f);

		updateDelegate = Update_Preroll;
	}

	private void LaunchStompFX_Target_CALLBACK()
	{
		LaunchStompFX();
	}


	//
	// INTERNAL METHODS: implementation and housekeeping

	#region internal methods

	//
	// UPDATE FUNCTIONS

	// Spell Sequence Handling
	void Update_WaitForContinue()
	{
	}

	void Update_Preroll()
	{
		// Runs for a single frame, pausing tagged effects once before handing over to
		// Update_Active.
		OnSpellActivate();
		updateDelegate = Update_Active;
	}

	void Update_Active()
	{
		// eventMask is read as bit flags, so one frame reporting both a footstep and a landing
		// spawns both effects.
		if (spellTarget != null && spellTarget.eventMask != 0)
		{
			if ((spellTarget.eventMask & ALRITRACore.EventBits.LEFT_FOOTSTEP) != 0)
				LaunchStepFX_Left();

			if ((spellTarget.eventMask & ALRITRACore.EventBits.RIGHT_FOOTSTEP) != 0)
				LaunchStepFX_Right();

			if ((spellTarget.eventMask & ALRITRACore.EventBits.LANDING) != 0)
				LaunchStompFX();
		}

		// With duration 20 this triggers once elapsed reaches 19.5: one stomp, then Update_Finale,
		// which stops reacting to step events. With duration 0.5 or less it fires on the first
		// active frame.
		if (elapsedTime >= duration - 0.5f)
		{
			LaunchStompFX();
			updateDelegate = Update_Finale;
		}
	}
	
	void Update_Finale()
	{
		// Waits for the full duration before the second closing stomp and the teardown.
		if (elapsedTime >= duration)
		{
			LaunchStompFX();
			OnSpellDeactivate();
			updateDelegate = Update_Preroll;
		}
	}

	void Update_Postroll()
	{
	}


	//
	// SPELL STATES

	private void OnSpellActivate()
	{
		// Prepare FX
		if (suspendOtherFootstepFX)
			spellTarget.PauseActiveEffectsByTag(this.tag);
	}

	/// <summary>
	/// Ends each OnBeginEffect that Start made; a caster that is also the target began only under
	/// effectName.
	/// </summary>
	private void OnSpellDeactivate()
	{
		// Reset FX
		if (suspendOtherFootstepFX)
			spellTarget.UnpauseActiveEffectsByTag(this.tag);

		// Clean up
		spellCaster.OnEndEffect(effectName, this.gameObject);
		if (spellTarget != spellCaster)
			spellTarget.OnEndEffect(specCondName, this.gameObject);
		UnityEngine.Object.Destroy(this.gameObject); // self destruct
	}


	//
	// LAUNCH FX IN THE WORLD

	private void LaunchStepFX_Left()
	{
		// Foot anchors get no fallback in ResolveSpellTarget, so without a "Left Foot Anchor"
		// constraint no left steps spawn.
		if (leftFootAnchor == null)
			return;

		Vector3	portalPos	= leftFootAnchor.position;
		float	groundHit	= 0;
		Vector3	groundNormal;

		// An effect spawns only if ground on the walkable mask is found around the anchor; its
		// height and normal are passed to the group, which is placed at the anchor with identity
		// rotation.
		if (ALRITRACore.SampleGroundInRange(portalPos, walkable, 0.5f, 0.5f, out groundHit, out groundNormal))
		{
			EQR_StepGroupBase fxEffectGroup = UnityEngine.Object.Instantiate(childEffects.leftFootstepFX, portalPos, Quaternion.identity);

			if (fxEffectGroup != null)
			{
				fxEffectGroup.InitEffectGroupInstance(this, "EQR Step FX (LF)", childEffects.hideChildEffects);
				fxEffectGroup.SetStepParameters(targetSpellParameters, groundHit, groundNormal);
			}
		}
	}

	private void LaunchStepFX_Right()
	{
		if (rightFootAnchor == null)
			return;

		Vector3	portalPos	= rightFootAnchor.position;
		float	groundHit	= 0;
		Vector3	groundNormal;

		if (ALRITRACore.SampleGroundInRange(portalPos, walkable, 0.5f, 0.5f, out groundHit, out groundNormal))
		{
			EQR_StepGroupBase fxEffectGroup = UnityEngine.Object.Instantiate(childEffects.rightFootstepFX, portalPos, Quaternion.identity);

			if (fxEffectGroup != null)
			{
				fxEffectGroup.InitEffectGroupInstance(this, "EQR Step FX (RT)", childEffects.hideChildEffects);
				fxEffectGroup.SetStepParameters(targetSpellParameters, groundHit, groundNormal);
			}
		}
	}

	private void LaunchStompFX()
	{
		if (landingAnchor == null)
			return;

		Vector3	portalPos	= landingAnchor.position;
		float	groundHit	= 0;
		Vector3	groundNormal;

		if (ALRITRACore.SampleGroundInRange(portalPos, walkable, 0.5f, 0.5f, out groundHit, out groundNormal))
		{
			EQR_StepGroupBase fxEffectGroup = UnityEngine.Object.Instantiate(childEffects.landingFX, portalPos, Quaternion.identity);

			if (fxEffectGroup != null)
			{
				fxEffectGroup.InitEffectGroupInstance(this, "EQR Stomp FX", childEffects.hideChildEffects);
				fxEffectGroup.SetStepParameters(targetSpellParameters, groundHit, groundNormal);
			}
		}
	}

	private void LaunchStompFX_Caster()
	{
		if (castingAnchor == null)
			return;

		Vector3	portalPos	= castingAnchor.position;
		float	groundHit	= 0;
		Vector3	groundNormal;

		if (ALRITRACore.SampleGroundInRange(portalPos, walkable, 0.5f, 0.5f, out groundHit, out groundNormal))
		{
			// The as-cast gives null unless the landingFX instance is an EQR_StompFX, and in that
			// case the setup below is skipped.
			EQR_StompFX fxEffectGroup = UnityEngine.Object.Instantiate(childEffects.landingFX, portalPos, Quaternion.identity) as EQR_StompFX;

			if (fxEffectGroup != null)
			{
				fxEffectGroup.InitEffectGroupInstance(this, "EQR Stomp FX (caster)", childEffects.hideChildEffects);
				fxEffectGroup.SetStepParameters(casterSpellParameters, groundHit, groundNormal);
				
				// When the target differs from the caster, the caster's stomp has forces switched
				// off; otherwise forces stays as the group has it.
				if (spellTarget != spellCaster)
					fxEffectGroup.forces = false;
			}
		}
	}


	//
	// SPELL EFFECT INITIALIZATION

	private EffectResponderImplantALRITRA ResolveSpellCaster()
	{
		EffectResponderImplantALRITRA responder = null;

		if (effectSource != null)
			responder = effectSource.GetComponent<EffectResponderImplantALRITRA>();

		if (responder == null)
		{
			Debug.LogWarning(this.GetType().Name + ": Cannot cast, spellCaster is missing. => " + this.name);
			return null;
		}
		else
		{
			if (!responder.IsValidEffectResponder(effectName, effectTarget, this.gameObject))
			{
				Debug.LogWarning(this.GetType().Name + ": Cannot cast, spellCaster is invalid for this spell. => " + this.name);
				return null;
			}
		}

		// The responder receives casterSpellParameters and may adjust them before any caster
		// effect reads them.
		responder.ModifyEffectParameters(effectName, casterSpellParameters);

		// Cast points
		castingAnchor = responder.GetConstraintTransform(effectName, "Casting Anchor");
		// Falls back to the caster's own transform, so the caster stomp always has a position.
		if (castingAnchor == null)
			castingAnchor = responder.transform;

		return responder;
	}

	private EffectResponderImplantALRITRA ResolveSpellTarget()
	{
		EffectResponderImplantALRITRA responder = null;

		if (effectTarget != null)
			responder = effectTarget.GetComponent<EffectResponderImplantALRITRA>();

		if (responder == null)
		{
			Debug.LogWarning(this.GetType().Name + ": Cannot cast, spellTarget is missing. => " + this.name);
			return null;
		}
		else
		{
			// Validated under specCondName, so a responder can accept or reject the target role
			// separately from effectName.
			if (!responder.IsValidEffectResponder(specCondName, effectTarget, this.gameObject))
			{
				Debug.LogWarning(this.GetType().Name + ": Cannot cast, spellTarget is invalid for this spell. => " + this.name);
				return null;
			}
		}

		responder.ModifyEffectParameters(specCondName, targetSpellParameters);

		// Trigger listeners
		leftFootAnchor	= responder.GetConstraintTransform(specCondName, "Left Foot Anchor");
		rightFootAnchor	= responder.GetConstraintTransform(specCondName, "Right Foot Anchor");

		// Spell impact points
		landingAnchor = responder.GetConstraintTransform(specCondName, "Landing Anchor");
		// Unlike the foot anchors, landing falls back to the target's own transform.
		if (landingAnchor == null)
			landingAnchor = responder.transform;

		return responder;
	}

	#endregion
}
