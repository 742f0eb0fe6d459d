using UnityEngine;
using System;

[AddComponentMenu("")]
public class BasicObjectSpawn : NamedEffectALRITRA
{
	[Serializable]
	public class BOS_Parameters
	{
		// Recon settings
		public float lifetime = float.PositiveInfinity;
		/// <summary>
		/// A zero force vector means no force is ever applied.
		/// </summary>
		public Vector3 forceVector = Vector3.zero;
		public ForceMode forceMode  = ForceMode.VelocityChange;
	}

	public GameObject spawnThisObject;
	public BOS_Parameters spawnParameters;

	private GameObject liveSpawn;

	// Nothing is due until OnContinueEffect sets the time.
	float destroyTime = float.PositiveInfinity;

	bool nonZeroForce;
	bool continuousForce;
	protected Rigidbody liveSpawnRigidbody;

	// Lifecycle Methods =========================================

	protected override void Start()
	{
		base.Start();

		// Auto-destroying when no particle systems remain causes too much trouble for this big fella.
		this.autoDestroyWhenChildless = false;

		// Next, look for a Materialize effect; if there's no Materialize effect at this point, we'll just spawn immediately.
		EffectResponderImplantALRITRA spawnTarget = this.ResolveSpawnTarget();
		if (spawnTarget != null)
		{
			spawnTarget.OnBeginEffect(this.effectName, this.effectTarget, this.gameObject);
		}
		else
		{
			// Invoke with zero delay runs later rather than inline, so nonZeroForce below is
			// already set.
			this.Invoke("OnContinueEffect", 0.0f);
		}

		// Computed after ResolveSpawnTarget, so any changes the implant made to forceVector are
		// included.
		this.nonZeroForce = (this.spawnParameters.forceVector.sqrMagnitude > 0.0f);
	}

	// Called by materialize behavior after it's actually spawned the object
	// Can also be called directly by prefab.
	public void OnContinueEffect()
	{
		// Set destroy time
		this.destroyTime = Time.time + this.spawnParameters.lifetime;

		// The default lifetime of infinity makes destroyTime infinite, so the spawn is never timed
		// out.
		this.liveSpawn = Instantiate(this.spawnThisObject, this.transform.position, this.transform.rotation);
		if (this.liveSpawn != null)
		{
			this.liveSpawnRigidbody = this.liveSpawn.GetComponent<Rigidbody>();

			// HACK: De-materialize integration.
			DeMaterializeImplantALRITRA implant = this.liveSpawn.GetComponent<DeMaterializeImplantALRITRA>();
			if (implant != null)
			{
				implant.Materialize();
			}

			// In case object has an affixed rigidbody, add force to it:
			if (this.nonZeroForce && this.liveSpawnRigidbody != null)
			{
				this.liveSpawnRigidbody.AddForce(this.spawnParameters.forceVector, this.spawnParameters.forceMode);
				// Impulse and VelocityChange are applied once here; Acceleration and Force are
				// applied again every physics step.
				if (this.spawnParameters.forceMode == ForceMode.Acceleration || this.spawnParameters.forceMode == ForceMode.Force)
				{
					this.continuousForce = true;
				}
			}
		}
	}

	//This effect uses FixedUpdate, which happens in a predictible fashion
	//It's not affected by the current framerate.
	//This is important because it uses timers and keeps track of seconds.
	public void FixedUpdate()
	{
		// A lifetime of 2 set at time 10 gives a destroyTime of 12.
		if (Time.fixedTime >= this.destroyTime)
		{
			// Clean up & destroy

			// First, remove child object if it still exists
			if (this.liveSpawn != null)
			{
				// HACK: De-materialize integration.
				DeMaterializeImplantALRITRA implant = this.liveSpawn.GetComponent<DeMaterializeImplantALRITRA>();
				if (implant != null)
				{
					// Dematerialize takes over removing the object, so only the reference is
					// dropped.
					implant.Dematerialize();
					// We want to just get rid of the reference; if we destroy it, it will skip the de-materialize effect clean up and just be destroyed.
					this.liveSpawn = null;
				}
				else
				{
					// Destroy is deferred to the end of the frame.
					Destroy(this.liveSpawn);
				}

			}

			// Next, clean up self
			Destroy(this.gameObject);
		}
		// In case we're using a non-instantaneous force mode:
		else if (this.liveSpawnRigidbody != null && this.continuousForce)
		{
			// Under Force, mass scales the effect; under Acceleration, it does not.
			this.liveSpawnRigidbody.AddForce(this.spawnParameters.forceVector, this.spawnParameters.forceMode);
		}
	}

	private static bool isContinuousForceMode(ForceMode forceMode)
	{
		switch (forceMode)
		{
			case ForceMode.Acceleration:
				return(true);
			case ForceMode.Force:
				return(true);
			default:
				return(false);
		}
	}

	// Impl. methods =========================================

	// Resolves the target game object to use for spawn.
	// If no target, returns null
	// If the game object has a spawn target implant, return it
	// Otherwise return null
	private EffectResponderImplantALRITRA ResolveSpawnTarget()
	{
		// If we have no effect target, there's nothing to do.
		if (this.effectTarget == null)
		{
			return(null);
		}

		// If target has a spawn implant, run it
		EffectResponderImplantALRITRA spawnTarget = this.effectTarget.GetComponent<EffectResponderImplantALRITRA>();
		if (spawnTarget == null)
		{
			return(null);
		}
		// Target has spawn implant, verify this effect is for that target
		if (spawnTarget.IsValidEffectResponder(this.effectName, this.effectTarget, this.gameObject))
		{
			// The implant may rewrite spawnParameters before Start reads the force.
			spawnTarget.ModifyEffectParameters(this.effectName, this.spawnParameters);
			return(spawnTarget);
		}

		// Target has an implant, but it expects this effect to be a different name.
		return(null);
	}
}
