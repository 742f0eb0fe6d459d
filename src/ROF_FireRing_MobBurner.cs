/*
 * Burns characters that cross the fire ring's edge. After activation it polls once per second for
 * responders within ringRadius and compares them with the previous poll. It then launches the burn
 * effect on each responder that entered or left. The caster is seeded as already inside. The run
 * length follows the ring's duration, and everything stops at postroll.
 */
using System.Collections.Generic;
using UnityEngine;
[AddComponentMenu("")]
public class ROF_FireRing_MobBurner : TechEffectALRITRA
{
	public NamedEffectALRITRA launchThisEffect;

	public LayerMask layerMask;

	public GameObject spellCaster;

	private ROF_FireRing owner;

	private float ringRadius;

	private DurationTimingALRITRA liveTiming;

	/// <summary>
	/// Holds the current poll's responders and is reused as scratch space after the swap in
	/// CheckRingBarrier.
	/// </summary>
	private HashSet<EffectResponderImplantALRITRA> isInsideRing = new HashSet<EffectResponderImplantALRITRA>();

	/// <summary>
	/// Holds the previous poll's responders, which become the crossers after the symmetric
	/// difference.
	/// </summary>
	private HashSet<EffectResponderImplantALRITRA> wasInsideRing = new HashSet<EffectResponderImplantALRITRA>();

	public override void OnAwake()
	{
		base.OnAwake();
		if (timing.timingType != TimingALRITRA.Type.DURATION)
		{
			Debug.LogWarning(GetType().Name + ": Requires Duration effect-timing. => " + name);
			Object.Destroy(gameObject);
		}
		else
		{
			liveTiming = timing as DurationTimingALRITRA;
			owner = transform.parent.GetComponent<ROF_FireRing>();
		}
	}

	public override void OnStart()
	{
		// A mask left at zero in the inspector falls back to the character layers.
		if (layerMask == 0)
		{
			layerMask = ALRITRACore.GetCharacterLayerMask();
		}
	}

	protected override bool PreLaunchCheck()
	{
		if (owner != null && base.PreLaunchCheck())
		{
			// The default ringDuration of 10.6 gives 8.85 seconds of polling, so burning stops
			// before the ring's visuals finish.
			liveTiming.duration = owner.ringDuration - 1.75f;
			return true;
		}
		return false;
	}

	public override void OnActivate()
	{
		ringRadius = owner.ringRadius;
		spellCaster = owner.spellCaster;
		if (launchThisEffect == null)
		{
			launchThisEffect = owner.burnEffectPrefab;
		}
		// The caster counts as inside only if it is on a masked layer and has a collider. A caster
		// still within the ring at the first poll then cancels out and is not burned for standing
		// where it cast.
		if (spellCaster != null && ((1 << spellCaster.layer) & (int)layerMask) != 0)
		{
			EffectResponderImplantALRITRA casterImplant = spellCaster.GetComponent<EffectResponderImplantALRITRA>();
			if (casterImplant != null && (casterImplant.characterCollider != null || spellCaster.GetComponent<Collider>() != null))
			{
				wasInsideRing.Add(casterImplant);
			}
		}
		// The first poll runs 1 second after activation, then once per second until CancelInvoke
		// at postroll.
		InvokeRepeating("CheckRingBarrier", 1f, 1f);
	}

	public override void OnPostroll()
	{
		CancelInvoke();
		Object.Destroy(gameObject);
	}

	private void CheckRingBarrier()
	{
		Collider[] colliders = Physics.OverlapSphere(transform.position, ringRadius, layerMask);
		isInsideRing.Clear();
		foreach (Collider collider in colliders)
		{
			if (collider)
			{
				EffectResponderImplantALRITRA colliderImplant = getColliderImplant(collider.gameObject);
				if (colliderImplant)
				{
					isInsideRing.Add(colliderImplant);
				}
			}
		}
		// The symmetric difference keeps only responders present in exactly one poll, so both
		// entering and leaving count as crossing. Example: previous {A, B}, current {B, C} gives
		// {A, C}.
		wasInsideRing.SymmetricExceptWith(isInsideRing);
		foreach (EffectResponderImplantALRITRA item in wasInsideRing)
		{
			if (item)
			{
				SetOnFire(item);
			}
		}
		// After the swap, the previous set holds this poll's responders, and the old set is
		// cleared at the start of the next poll.
		HashSet<EffectResponderImplantALRITRA> previousSet = wasInsideRing;
		wasInsideRing = isInsideRing;
		isInsideRing = previousSet;
	}

	private void SetOnFire(EffectResponderImplantALRITRA burned_implant)
	{
		if (launchThisEffect != null)
		{
			// A responder already running an effect with this name is skipped, so repeated
			// crossings don't stack burns.
			if (burned_implant.GetActiveEffectCountByName(launchThisEffect.effectName) > 0)
			{
				Debug.Log(burned_implant.name + " is already on fire.");
			}
			else if (burned_implant.IsValidEffectResponder(launchThisEffect.effectName, null, null))
			{
				// The spawned copy gets the caster as its source and the crossing responder as its
				// target.
				NamedEffectALRITRA burnEffect = Object.Instantiate(launchThisEffect);
				burnEffect.effectSource = spellCaster;
				burnEffect.effectTarget = burned_implant.gameObject;
			}
		}
	}

	/// <summary>
	/// Finds the responder on the collider's object directly or through a proxy. It returns null
	/// unless the responder can handle the burn effect's name, so other characters are never
	/// tracked.
	/// </summary>
	private EffectResponderImplantALRITRA getColliderImplant(GameObject mob)
	{
		EffectResponderImplantALRITRA implant = mob.GetComponent<EffectResponderImplantALRITRA>();
		if (implant == null)
		{
			EffectResponderImplantProxyALRITRA proxy = mob.GetComponent<EffectResponderImplantProxyALRITRA>();
			if (proxy != null)
			{
				implant = proxy.effectResponderImplant;
			}
		}
		if (implant != null && launchThisEffect != null && implant.HasMatchingEffectResponder(launchThisEffect.effectName))
		{
			return implant;
		}
		return null;
	}
}
