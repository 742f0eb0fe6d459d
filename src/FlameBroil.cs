/*
 * Runs a fire-ball spell from one responder at another through a state delegate that LateUpdate
 * calls every frame. Start resolves the caster, its two anchors and the target, checks the
 * prefabs, and tells the caster the effect has begun; any failure destroys the object and installs
 * a no-op state. OnContinueEffect moves to a one-frame preroll that spawns the conjuring group and
 * an optional fire ring at the casting anchor. The active state ignites the fire ball on the
 * caster's ACTION event bit and holds it at the fire-ball anchor until the RELEASE bit. The spell
 * ends once all three live children are gone.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class FlameBroil : SpellEffectALRITRA
{
	[Serializable]
	public class FB_Parameters
	{
		public bool enableFireRing  = true;
		public bool planarZodiacs   = false;
		public bool projectorZodiacs  = true;
		/// <summary>
		/// Not serialized; filled with the ground normal at preroll and passed to the child groups
		/// through SetParameters.
		/// </summary>
		[NonSerialized]
		public Vector3  groundNormal;
	}

	[Serializable]
	public class FB_ChildEffects
	{
		public FB_Conjuring   conjuringPrefab;
		public FB_FireRing    fireRingPrefab;
		public MissileEffectALRITRA fireBallPrefab;
		public FB_Impacts     impactPrefabs;
		/// <summary>
		/// Passed to each child group's InitEffectGroupInstance and checked in IgniteFireBall to
		/// hide the missile in the hierarchy.
		/// </summary>
		public bool   hideChildEffects  = false;
	}

	[Serializable]
	public class FB_Impacts
	{
		public NamedEffectALRITRA    primary;
		public NamedEffectALRITRA    secondary;
		public NamedEffectALRITRA    fizzle;
	}	

	public  FB_Parameters     spellParameters;
	public  FB_ChildEffects   childEffects;
	public  ALRITRACore.GroundConformData groundConform;

	private delegate void UpdateDelegate();

	/// <summary>
	/// LateUpdate calls this without a null check, so every path through Start must leave it
	/// assigned.
	/// </summary>
	private	UpdateDelegate  updateDelegate;

	private EffectResponderImplantALRITRA  spellCaster;
	private EffectResponderImplantALRITRA  spellTarget;

	private FB_Conjuring	  liveConjuringGroup;
	private FB_FireRing     liveFireRingGroup;
	private MissileEffectALRITRA  liveFireBall;
	private Transform          castingAnchor;
	private Transform          fireBallAnchor;

	/// <summary>
	/// Ignition and release each happen once; a released fire ball stops following the anchor and
	/// is no longer interrupted.
	/// </summary>
	private bool  fireBallIgnited = false;
	private bool  fireBallReleased = false;

	protected override void Start()
	{
		base.Start();

		spellCaster  = ResolveSpellCaster();
		spellTarget  = ResolveSpellTarget();

		// Destroy is deferred, so LateUpdate still runs this frame and needs a delegate.
		if (spellCaster == null  ||  spellTarget == null)
		{
			GameObject.Destroy(gameObject);
			updateDelegate = new UpdateDelegate(Update_DoNothing);
			return;
		}

		// Compares the responder components' instance IDs, so a caster that targets itself is
		// rejected.
		if (spellCaster.GetInstanceID() == spellTarget.GetInstanceID())
		{
			Debug.LogWarning(GetType().Name + ": Cannot cast, spellCaster and spellTarget are the same. => " + name);
			GameObject.Destroy(gameObject);
			updateDelegate = new UpdateDelegate(Update_DoNothing);
			return;
		}

		if (!ParametersAreValid())
		{
			GameObject.Destroy(gameObject);
			updateDelegate = new UpdateDelegate(Update_DoNothing);
			return;
		}

		SanitizeParameters();

		spellCaster.OnBeginEffect(effectName, effectTarget, gameObject);

		// Keeps a state that was already set, for example by OnContinueEffect arriving during
		// OnBeginEffect, instead of overwriting it with the waiting state.
		if (updateDelegate == null)
		{
			updateDelegate = new UpdateDelegate(Update_WaitForContinue);
		}
	}

	protected override void LateUpdate() 
	{
		updateDelegate();
	}

	public  void  OnContinueEffect()
	{
		// Preroll runs on the next LateUpdate and then switches itself to Update_Active.
		updateDelegate = new UpdateDelegate(Update_Preroll);
	}

	public override void OnInterruptEffect()
	{
		if (liveConjuringGroup != null)
		{
			liveConjuringGroup.BroadcastMessage("OnInterruptEffect", SendMessageOptions.DontRequireReceiver);
		}

		if (liveFireRingGroup != null)
		{
			liveFireRingGroup.BroadcastMessage("OnInterruptEffect", SendMessageOptions.DontRequireReceiver);
		}

		// Once released, the fire ball is left to fly on; only a fire ball still held at the
		// anchor is interrupted.
		if (liveFireBall != null  &&  !fireBallReleased)
		{
			liveFireBall.BroadcastMessage("OnInterruptEffect", SendMessageOptions.DontRequireReceiver);
		}

		GameObject.Destroy(gameObject);
	}

	private  void  Update_DoNothing()
	{
	}

	private  void  Update_WaitForContinue()
	{
	}

	private  void  Update_Preroll()
	{
		Vector3	pos;
		Vector3 normal;

		// Only the normal is used; the children still spawn at the unconformed anchor position.
		ALRITRACore.ConformToGround(groundConform, castingAnchor.position, out pos, out normal);
		spellParameters.groundNormal = normal;

		liveConjuringGroup = Instantiate(childEffects.conjuringPrefab, castingAnchor.position, castingAnchor.rotation);

		if (liveConjuringGroup != null)
		{
			liveConjuringGroup.InitEffectGroupInstance(this, "FB Conjuring FX", childEffects.hideChildEffects);
			liveConjuringGroup.SetParameters(spellParameters);
		}

		// A missing ring prefab only produced a warning in ParametersAreValid, so the ring is
		// skipped here rather than failing the spell.
		if (spellParameters.enableFireRing  &&  childEffects.fireRingPrefab != null)
		{
			liveFireRingGroup = Instantiate(childEffects.fireRingPrefab, castingAnchor.position, castingAnchor.rotation);

			if (liveFireRingGroup != null)
			{
				liveFireRingGroup.InitEffectGroupInstance(this, "FB FireRing FX", childEffects.hideChildEffects);
				liveFireRingGroup.SetParameters(spellParameters);
			}
		}

		updateDelegate = new UpdateDelegate(Update_Active);
	}

	private  void  Update_Active()
	{
		//  Spell is finished when the conjuring, firering and fire ball effects have all terminated
		if (liveConjuringGroup == null  &&  liveFireRingGroup == null  &&  liveFireBall == null)
		{
			spellCaster.OnEndEffect(effectName, gameObject);
			spellTarget.OnEndEffect(effectName + " Impact", gameObject);

			GameObject.Destroy(gameObject);
		}

		//  Trigger fire ball ignition
		if (!fireBallIgnited  &&  (spellCaster.eventMask & ALRITRACore.EventBits.ACTION) != 0)
		{
			// IgniteFireBall sets fireBallIgnited, so the ACTION bit starts only one missile even
			// if it stays set on later frames.
			liveFireBall = IgniteFireBall();
			spellCaster.SetMissileTransform(effectName, liveFireBall.transform, gameObject);
		}

		//  Update fire ball position
		if (liveFireBall != null  &&  !fireBallReleased)
		{
			// The fire ball tracks the anchor every frame until release, so it moves with the
			// caster's animation.
			liveFireBall.transform.position = fireBallAnchor.position;
		}

		//  Trigger fire ball release
		if (!fireBallReleased  &&  (spellCaster.eventMask & ALRITRACore.EventBits.RELEASE) != 0)
		{
			ReleaseFireBall();
		}
	}

	private  EffectResponderImplantALRITRA  ResolveSpellCaster()
	{
		EffectResponderImplantALRITRA  caster = null;
	
		// A missing source and a source without a responder both count as a missing caster.
		if (effectSource != null)
		{
			caster = effectSource.GetComponent<EffectResponderImplantALRITRA>();
		}

		if (caster == null)
		{
			Debug.LogWarning(GetType().Name + ": Cannot cast, spellCaster is missing. => " + name);
			return null;
		}

		if (!caster.IsValidEffectResponder(effectName, effectTarget, gameObject))
		{
			Debug.LogWarning(GetType().Name + ": Cannot cast, spellCaster is invalid for this spell. => " + name);
			return null;
		}

		// The caster may adjust spellParameters here, before any child group receives them.
		caster.ModifyEffectParameters(effectName, spellParameters);

		castingAnchor = caster.GetConstraintTransform(effectName, "Casting Anchor");

		//  Defaults to spellcaster transform
		if (castingAnchor == null)
		{
			castingAnchor = caster.transform;
		}

		// Unlike the casting anchor, this one has no fallback; without it the spell cannot cast.
		fireBallAnchor = caster.GetConstraintTransform(effectName, "FireBall Anchor");

		if (fireBallAnchor == null)
		{
			Debug.LogWarning(GetType().Name + ": Cannot cast, spellCaster lacks \"FireBall Anchor\" constraint. => " + name);
			return null;
		}

		return caster;
	}

	private  EffectResponderImplantALRITRA  ResolveSpellTarget()
	{
		EffectResponderImplantALRITRA  target = null;

		if (effectTarget != null)
		{
			target = effectTarget.GetComponent<EffectResponderImplantALRITRA>();
		}

		//  Missile needs a spellTarget to work with
		if (target == null)
		{
			Debug.LogWarning(GetType().Name + ": Cannot cast, spellTarget is missing. => " + name);
			return null;
		}

		return target;
	}

	private  bool  ParametersAreValid()
	{
		if (childEffects.conjuringPrefab == null)
		{
			Debug.LogWarning(GetType().Name + ": Cannot cast, conjuringPrefab is missing. => " + name);
			return false;
		}

		if (spellParameters.enableFireRing  &&  childEffects.fireRingPrefab == null)
		{
			Debug.LogWarning(GetType().Name + ": fireRingPrefab is missing. => " + name);
		}

		if (childEffects.fireBallPrefab == null)
		{
			Debug.LogWarning(GetType().Name + ": Cannot cast, fireBallPrefab is missing. => " + name);
			return false;
		}

		return true;
	}

	//  OptionalFixup : final sanitize
	private  void  SanitizeParameters()
	{
		// A mask of 0 selects no layers, so the walkable mask is put in its place.
		if (groundConform.raycastLayerMask == 0)
		{
			groundConform.raycastLayerMask = ALRITRACore.GetWalkableLayerMask();
		}
	}

	private  MissileEffectALRITRA  IgniteFireBall()
	{
		Vector3		 pos = fireBallAnchor.position;
		// The rotation comes from the caster rather than the anchor, so the missile faces the
		// caster's facing.
		Quaternion rot = spellCaster.transform.rotation;
		MissileEffectALRITRA      missile;

		missile = Instantiate(childEffects.fireBallPrefab, pos, rot);

		if (missile != null)
		{
			if (childEffects.hideChildEffects  &&  !ALRITRACore.DoNotHideEffects())
			{
				missile.gameObject.hideFlags |= HideFlags.HideInHierarchy;
			}
	
			// The missile gets no source, carries this spell's target, and records this object as
			// its owner.
			missile.effectSource   = null;
			missile.effectTarget   = effectTarget;  //  Pass-through
			missile.missileOwner   = gameObject;    //  Bookkeeping 
	
			// The impact prefabs set on this spell replace the prefab's own, so the missile spawns
			// this spell's impacts.
			missile.impactPrefabs.primary   =  childEffects.impactPrefabs.primary;
			missile.impactPrefabs.secondary =  childEffects.impactPrefabs.secondary;
			missile.impactPrefabs.fizzle    =  childEffects.impactPrefabs.fizzle;
		}

		fireBallIgnited = true;

		return missile;
	}

	private  void  ReleaseFireBall()
	{
		if (liveFireBall != null)
		{
			// Hands the target to the missile as it is let go.
			liveFireBall.SendMessage("OnMissileEngage", effectTarget, SendMessageOptions.DontRequireReceiver);
		}

		fireBallReleased = true;
	}

	public  void  OnMissileImpact(MissileDriveALRITRA.OnImpactParams impactParams)
	{
		// The target's impact effect is named effectName plus " Impact", the same name passed to
		// OnEndEffect when the spell finishes.
		if (spellTarget != null  &&  spellTarget.IsValidEffectResponder(effectName + " Impact", spellTarget.gameObject, gameObject))
		{
			spellTarget.OnBeginEffect(effectName + " Impact", spellTarget.gameObject, gameObject);
		}
	}
}
