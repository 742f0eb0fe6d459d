using UnityEngine;
using System;

[AddComponentMenu("")]
public class BasicBootprints : NamedEffectALRITRA
{
	/// <summary>
	/// Serialized fields are quality settings; the non-serialized ones are rewritten before every
	/// step launch.
	/// </summary>
	[Serializable]
	public class BBP_Parameters
	{
		// Quality settings.
		public bool planarZodiacs;

		public float globalScale = 1.0f;

		public bool projectorZodiacs = true;

		public bool sounds = true;


		// Recon settings
		[NonSerialized]
		public float angle;

		[NonSerialized]
		public bool isRightFoot = true;


		// Ground settings
		[NonSerialized]	// We generate these when we sample for the ground.
		public float groundHeight;

		[NonSerialized]
		public Vector3 groundNormal = Vector3.up;
	}


	/// <summary>
	/// Per-foot data supplied by the biped; footAnchor has to be set before any footstep is
	/// launched.
	/// </summary>
	public class ExtendedConstraintData : UnityEngine.Object
	{
		public BBP_StepFX footstepFX;

		public Vector3 footPositionOffset;

		public Quaternion footRotationOffset;


		[NonSerialized]
		public Transform footAnchor;
	}


	// Unity Interface ======================================

	public LayerMask walkable;

	public bool hideChildEffects = true;


	public BBP_Parameters effectParameters;

	private delegate void UpdateDelegate();

	/// <summary>
	/// State: Preroll, then Active, which Pause and Unpause switch to and from Suspended.
	/// </summary>
	private UpdateDelegate updateDelegate;


	// Effect resources:
	private EffectResponderImplantALRITRA biped;

	private ExtendedConstraintData leftFoot;

	private ExtendedConstraintData rightFoot;


	// Lifecycle methods =========================================

	protected override void Start()
	{
		base.Start();

		// This effect is a bit silly to use with Animation
		// (should use Character Effect Sets or End Footstep Event Clips instead)
		// so we shouldn't bother going fancy with selector accessors.
		if (this.walkable == 0)
		{
			// A mask of 0 counts as unset and falls back to the core walkable mask.
			this.walkable = ALRITRACore.GetWalkableLayerMask();
		}

		this.biped = this.ResolveBiped();

		if (this.biped == null)
		{
			// Hopefully error has already been reported by ResolveBiped.
			Destroy(this.gameObject);
			// Destroy is deferred to the end of the frame, so return here to skip the rest of
			// Start.
			return;	// Unwind instantly, I'm taking more calls this way.
		}

		if (this.biped != null && this.updateDelegate == null)
		{
			this.updateDelegate = this.Update_Preroll;
		}
	}

	protected override void LateUpdate()
	{
		// Start may already have queued Destroy, and updateDelegate is still null then, so calling
		// it would throw.
		if (this.biped == null)
		{
			// If our ResolveBiped fails at start, we don't want to handle the exception in yet another new place.
			Destroy(this.gameObject);
			return;	// Unwind instantly, I'm taking more calls this way.
		}

		this.updateDelegate();
	}

	// UpdateDelegate methods:

	private void Update_Preroll()
	{
		// Runs once, on the first LateUpdate, then switches to Active.
		this.biped.OnBeginEffect(this.effectName, this.effectTarget, this.gameObject);
		this.updateDelegate = new UpdateDelegate(Update_Active);
	}

	private void Update_Active()
	{
		// Check for footstep event during Active case:
		if (this.biped != null && this.biped.eventMask != 0)
		{
			// Both bits can be set in the same frame, and then both feet launch.
			if ((this.biped.eventMask & ALRITRACore.EventBits.LEFT_FOOTSTEP) != 0)
			{
				this.LaunchStepFX(this.leftFoot, false, "LF Footstep FX");
			}
			if ((this.biped.eventMask & ALRITRACore.EventBits.RIGHT_FOOTSTEP) != 0)
			{
				this.LaunchStepFX(this.rightFoot, true, "RT Footstep FX");
			}
		}
	}

	private void Update_Suspended()
	{
		// If effect is suspended, we don't wait on events.
	}

	// UpdateDelegate states' transition methods:

	public override void PauseEffect()
	{
		// Delegates compare equal by target and method, so a new instance matches; Preroll is
		// never swapped out here.
		if (this.updateDelegate == new UpdateDelegate(Update_Active))
		{
			this.updateDelegate = new UpdateDelegate(Update_Suspended);
		}
	}

	public override void UnpauseEffect()
	{
		if (this.updateDelegate == new UpdateDelegate(Update_Suspended))
		{
			this.updateDelegate = new UpdateDelegate(Update_Active);
		}
	}


	// BBP_StepFX Spawning methods =========================================

	private void LaunchStepFX(ExtendedConstraintData foot, bool isRightFoot, string name)
	{
		// Figure out where we're launching.
		Vector3 footPosition = foot.footAnchor.position;
		// The offset is in the anchor's local axes; TransformDirection rotates it but ignores
		// scale.
		if (foot.footPositionOffset != Vector3.zero)
		{
			footPosition += foot.footAnchor.TransformDirection(foot.footPositionOffset);
		}

		Quaternion footRotation = (foot.footAnchor.rotation * foot.footRotationOffset);
		// Footsteps are always projected on our global XZ plane;
		// retain only our rotation y, so we don't spawn lifted off of the ground or slanted.
		Vector3 eulerFootRotation = footRotation.eulerAngles;
		// Keep only yaw: a foot pitched 30° and yawed 90° spawns flat at a yaw of 90°.
		eulerFootRotation.x = 0.0f;
		eulerFootRotation.z = 0.0f;
		footRotation.eulerAngles = eulerFootRotation;


		// Dunno if raycasting would be especially clever for a prefabricated stepFX.
		const float SAMPLE_BIAS_RADIUS = 0.5f;
		const float SAMPLE_BIAS_LENGTH = 0.5f;

		// Height and normal are written into the shared effectParameters; no ground in range means
		// no footprint.
		if (ALRITRACore.SampleGroundInRange(footPosition, this.walkable, SAMPLE_BIAS_RADIUS, SAMPLE_BIAS_LENGTH, out this.effectParameters.groundHeight, out this.effectParameters.groundNormal))
		{
			// Finally, launch our attributes.

			this.effectParameters.isRightFoot = isRightFoot;
			BBP_StepFX launchedStepFX = Instantiate(foot.footstepFX, footPosition, footRotation);
			if (launchedStepFX != null)
			{
				launchedStepFX.transform.parent = this.transform;
				launchedStepFX.InitEffectGroupInstance(this, name, this.hideChildEffects);
				// SetParameters reads the new effect's position, so the footprint's X and Z come
				// from footPosition.
				launchedStepFX.SetParameters(this.effectParameters);
			}
		}
	}


	// Impl. Methods =========================================

	private EffectResponderImplantALRITRA ResolveBiped()
	{
		// Returns null if the target is missing, lacks the implant or rejects this effect name; on
		// success the implant may adjust effectParameters.
		EffectResponderImplantALRITRA targetBiped = null;

		// getting effect target value:
		if (this.effectTarget != null)
		{
			targetBiped = this.effectTarget.GetComponent<EffectResponderImplantALRITRA>();
		}

		if (targetBiped == null)
		{
			Debug.LogWarning(this.GetType().Name + ": Cannot launch, target is missing. => " + this.name);
			return(null);
		}
		else if (!targetBiped.IsValidEffectResponder(this.effectName, this.effectTarget, this.gameObject))
		{
			Debug.LogWarning(this.GetType().Name + ": Cannot launch, target is invalid for this effect. => " + this.name);
			return(null);
		}

		// Target is good; read out parameters:
		targetBiped.ModifyEffectParameters(this.effectName, this.effectParameters);

		// These values are being set ahead of time so this effect can work with Animation as well as Swaps
		// without flaring up (allowing for, say, Boot stepFX to be added without anything breaking.)
		this.leftFoot = targetBiped.GetExtendedConstraintData(this.effectName, "Left Foot") as ExtendedConstraintData;
		// Feet are looked up by the fixed names "Left Foot" and "Right Foot".
		this.rightFoot = targetBiped.GetExtendedConstraintData(this.effectName, "Right Foot") as ExtendedConstraintData;

		return(targetBiped);
	}
}
