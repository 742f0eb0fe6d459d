using UnityEngine;

/// <summary>
/// A leaf of an effect group (particles, projector, sound, light ...), run through its phases by
/// the timing on the same object:
/// Awake: OnAwake. Start: OnStart, then the launch, or a wait for OnContinue when the nearest
/// container starts its effects in wait state. Launch: PreLaunchCheck, and InitParameters when it
/// passed (else the object is removed). After the timing's delay: OnActivate, then OnUpdate every
/// frame of the active phase, OnDeactivate at its end, and OnPostroll every frame after that until
/// the object is gone (by default it removes itself at once). Without a timing the active phase
/// ends as soon as it begins.
/// </summary>
public class TechEffectALRITRA : MonoBehaviour
{
	enum Phase { Idle, Waiting, Delay, Active, Postroll, Removed }

	protected EffectTimingALRITRA timing;

	// the effect this leaf belongs to, taken from the nearest group above it
	protected IEffectRootALRITRA effectRoot;

	Phase phase = Phase.Idle;
	bool continued;
	float activateTime;

	// Subclasses cache their components before calling this, so that they are there even when
	// OnAwake skips the base.
	protected virtual void Awake()
	{
		timing = GetComponent<EffectTimingALRITRA>();
		OnAwake();
	}

	// Starts after the spawner has set up the group, which happens after Awake.
	protected virtual void Start()
	{
		IEffectContainerALRITRA container = null;
		for (Transform t = transform.parent; t != null && container == null; t = t.parent)
		{
			container = t.GetComponent<IEffectContainerALRITRA>();
		}
		for (Transform t = transform.parent; t != null && effectRoot == null; t = t.parent)
		{
			EffectGroupALRITRA group = t.GetComponent<EffectGroupALRITRA>();
			effectRoot = (group != null) ? group.effectRoot : t.GetComponent<IEffectRootALRITRA>();
		}
		OnStart();
		phase = Phase.Waiting;
		if (continued || container == null || !container.StartEffectsInWaitState())
		{
			Launch();
		}
	}

	void Update()
	{
		if (phase == Phase.Delay && Time.time >= activateTime)
		{
			phase = Phase.Active;
			OnActivate();
			if (timing == null || !timing.SetElapsedTime(0f))
			{
				EndActivePhase();
			}
			else
			{
				OnUpdate();
			}
		}
		else if (phase == Phase.Active)
		{
			bool goingOn = timing.SetElapsedTime(timing.elapsedTime + Time.deltaTime);
			OnUpdate();
			if (!goingOn)
			{
				EndActivePhase();
			}
		}
		else if (phase == Phase.Postroll)
		{
			OnPostroll();
		}
	}

	void Launch()
	{
		if (!PreLaunchCheck())
		{
			phase = Phase.Removed;
			Destroy(gameObject);
			return;
		}
		InitParameters();
		activateTime = Time.time + (timing != null ? timing.StartDelay() : 0f);
		phase = Phase.Delay;
	}

	void EndActivePhase()
	{
		phase = Phase.Postroll;
		OnDeactivate();
	}

	/// <summary>
	/// Ends the container's wait (through the timing, or directly on a one-shot).
	/// </summary>
	public void OnContinue()
	{
		continued = true;
		if (phase == Phase.Waiting)
		{
			Launch();
		}
	}

	/// <summary>
	/// Ends the effect early: an active one deactivates and goes on to its postroll, one that has not
	/// activated yet is removed.
	/// </summary>
	public void OnStopEffect()
	{
		if (phase == Phase.Active)
		{
			EndActivePhase();
		}
		else if (phase != Phase.Postroll)
		{
			phase = Phase.Removed;
			Destroy(gameObject);
		}
	}

	public virtual void OnInterruptEffect()
	{
		OnStopEffect();
	}

	public virtual void OnAwake()
	{
	}

	public virtual void OnStart()
	{
	}

	protected virtual bool PreLaunchCheck()
	{
		return true;
	}

	protected virtual void InitParameters()
	{
	}

	public virtual void OnActivate()
	{
	}

	public virtual void OnUpdate()
	{
	}

	public virtual void OnDeactivate()
	{
	}

	public virtual void OnPostroll()
	{
		Destroy(gameObject);
	}
}
