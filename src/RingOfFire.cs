/*
 * Spell controller for the ring of fire. Start validates the caster, lets it modify the
 * parameters, clamps them and reports the cast, then idles. OnContinueEffect switches to preroll,
 * which places the ring at an offset from the caster, conforms it to the ground and spawns the
 * fire ring group with the shared parameters. The active phase waits for that group to disappear
 * and then ends the effect on the caster and destroys itself.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
[AddComponentMenu("")]
public class RingOfFire : SpellEffectALRITRA
{
	private delegate void UpdateDelegate();

	/// <summary>
	/// Serialized tuning values plus runtime-only fields filled in Start and Preroll, passed as one
	/// object to the ring group.
	/// </summary>
	[Serializable]
	public class ROF_Parameters
	{
		public float ringRadius = 11.63f;

		public float ringDuration = 10.6f;

		public Vector3 ringCenterOffset = new Vector3(0.3f, -0.02f, 0.75f);

		public bool projectorZodiacs = true;

		public bool planarZodiacs;

		public bool lights = true;

		[NonSerialized]
		public ROF_FireCluster fireClusterPrefab;

		[NonSerialized]
		public NamedEffectALRITRA burnEffectPrefab;

		[NonSerialized]
		public GameObject spellCaster;

		[NonSerialized]
		public Vector3 groundNormal;
	}

	[Serializable]
	public class ROF_ChildEffects
	{
		public ROF_FireRingBase fireRingPrefab;

		public ROF_FireCluster fireClusterPrefab;

		public NamedEffectALRITRA burnEffectPrefab;

		public bool hideChildEffects;
	}

	/// <summary>
	/// Equals the default ringRadius, so ring projectors get their base size when the radius is
	/// unchanged.
	/// </summary>
	public const float CANONICAL_RADIUS = 11.63f;

	public ROF_Parameters spellParameters;

	public ROF_ChildEffects childEffects;

	public ALRITRACore.GroundConformData groundConform;

	private UpdateDelegate updateDelegate;

	private EffectResponderImplantALRITRA spellCaster;

	private ROF_FireRingBase liveFireRingGroup;

	protected override void Start()
	{
		base.Start();
		spellCaster = ResolveSpellCaster();
		if (spellCaster == null)
		{
			Object.Destroy(gameObject);
			// Destroy is deferred, so LateUpdate still runs this frame and needs a delegate.
			updateDelegate = Update_WaitForContinue;
			return;
		}
		// The parameter holds the caster's GameObject, which the mob burner uses as the burn
		// effect's source.
		spellParameters.spellCaster = effectSource;
		spellParameters.fireClusterPrefab = childEffects.fireClusterPrefab;
		spellParameters.burnEffectPrefab = childEffects.burnEffectPrefab;
		// Clamping runs after ModifyEffectParameters in ResolveSpellCaster, so any values the
		// caster changes are also kept within range.
		SanitizeParameters();
		if (groundConform.raycastLayerMask == 0)
		{
			groundConform.raycastLayerMask = ALRITRACore.GetWalkableLayerMask();
		}
		spellCaster.OnBeginEffect(effectName, effectTarget, gameObject);
		// Keeps a delegate already assigned before this point, such as Update_Preroll set by
		// OnContinueEffect, rather than resetting it to waiting.
		if (updateDelegate == null)
		{
			updateDelegate = Update_WaitForContinue;
		}
	}

	protected override void LateUpdate()
	{
		updateDelegate();
	}

	public void OnContinueEffect()
	{
		updateDelegate = Update_Preroll;
	}

	public override void OnInterruptEffect()
	{
		if (liveFireRingGroup != null)
		{
			liveFireRingGroup.BroadcastMessage("OnInterruptEffect", SendMessageOptions.DontRequireReceiver);
		}
		Object.Destroy(gameObject);
	}

	private void Update_WaitForContinue()
	{
	}

	private void Update_Preroll()
	{
		// Parenting to the caster and then setting local values turns the offset into a world
		// position and rotation relative to the caster's facing. The default (0.3, -0.02, 0.75)
		// places the ring slightly right of and in front of the caster.
		transform.parent = effectSource.transform;
		transform.localPosition = spellParameters.ringCenterOffset;
		transform.localRotation = Quaternion.identity;
		// Unparenting keeps the computed pose, so the ring stays put when the caster moves.
		transform.parent = null;
		Vector3 position;
		Vector3 normal;
		ALRITRACore.ConformToGround(groundConform, transform.position, out position, out normal);
		spellParameters.groundNormal = normal;
		liveFireRingGroup = Object.Instantiate(childEffects.fireRingPrefab, position, transform.rotation);
		if (liveFireRingGroup != null)
		{
			liveFireRingGroup.InitEffectGroupInstance(this, "ROF FireRing FX", childEffects.hideChildEffects);
			liveFireRingGroup.SetParameters(spellParameters);
		}
		updateDelegate = Update_Active;
	}

	private void Update_Active()
	{
		// The ring group is created in preroll, so its absence here means it has finished or been
		// destroyed.
		if (liveFireRingGroup == null)
		{
			spellCaster.OnEndEffect(effectName, gameObject);
			Object.Destroy(gameObject);
		}
	}

	private EffectResponderImplantALRITRA ResolveSpellCaster()
	{
		EffectResponderImplantALRITRA caster = null;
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
		// Only a caster that passes validation may adjust the parameters.
		caster.ModifyEffectParameters(effectName, spellParameters);
		return caster;
	}

	private void SanitizeParameters()
	{
		// Duration is at least 3.3 and the radius lies in 2 to 50. For example, a radius of 60
		// becomes 50, which matches the range ROF_FireRing_Swirl accepts.
		if (spellParameters.ringDuration < 3.3f)
		{
			spellParameters.ringDuration = 3.3f;
		}
		if (spellParameters.ringRadius < 2f)
		{
			spellParameters.ringRadius = 2f;
		}
		if (spellParameters.ringRadius > 50f)
		{
			spellParameters.ringRadius = 50f;
		}
	}
}
