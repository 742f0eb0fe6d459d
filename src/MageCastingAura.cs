using System;
using UnityEngine;

/// <summary>
/// A casting aura around the caster: spawns an MCA_CastingFX group (the casting bars) when the
/// caster's responder lets the effect continue, and ends once that group is gone.
/// </summary>
[AddComponentMenu("")]
public class MageCastingAura : SpellEffectALRITRA
{
	[Serializable]
	public class MCA_Parameters
	{
		public bool displayGUICastingBar = true;

		public bool displayCharacterCastingBar = true;

		/// <summary>
		/// The spell's castingDuration, copied before the caster's responder may change it.
		/// </summary>
		[NonSerialized]
		public float castingDuration;
	}

	[Serializable]
	public class MCA_ChildEffects
	{
		public MCA_CastingFX castingFXPrefab;

		public bool hideChildEffects;
	}

	public MCA_Parameters spellParameters;

	public MCA_ChildEffects childEffects;

	private delegate void UpdateDelegate();

	private UpdateDelegate updateDelegate;

	private EffectResponderImplantALRITRA spellCaster;

	private MCA_CastingFX liveCastingFX;

	protected override void Start()
	{
		base.Start();
		spellParameters.castingDuration = castingDuration;
		spellCaster = ResolveSpellCaster();
		if (spellCaster == null || childEffects.castingFXPrefab == null)
		{
			Destroy(gameObject);
			// Destroy is deferred, so LateUpdate still runs this frame and needs a delegate.
			updateDelegate = Update_WaitForContinue;
			return;
		}
		spellCaster.OnBeginEffect(effectName, effectTarget, gameObject);
		// OnContinueEffect may already have run before Start.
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
		if (liveCastingFX != null)
		{
			liveCastingFX.BroadcastMessage("OnInterruptEffect", SendMessageOptions.DontRequireReceiver);
		}
		Destroy(gameObject);
	}

	private void Update_WaitForContinue()
	{
	}

	private void Update_Preroll()
	{
		// The aura stays with the caster.
		liveCastingFX = Instantiate(childEffects.castingFXPrefab, spellCaster.transform.position, spellCaster.transform.rotation);
		if (liveCastingFX != null)
		{
			liveCastingFX.transform.parent = spellCaster.transform;
			liveCastingFX.InitEffectGroupInstance(this, "MCA Casting FX", childEffects.hideChildEffects);
			liveCastingFX.SetParameters(spellParameters);
		}
		updateDelegate = Update_Active;
	}

	private void Update_Active()
	{
		if (liveCastingFX == null)
		{
			spellCaster.OnEndEffect(effectName, gameObject);
			Destroy(gameObject);
		}
	}

	private EffectResponderImplantALRITRA ResolveSpellCaster()
	{
		EffectResponderImplantALRITRA caster = (effectSource != null) ? effectSource.GetComponent<EffectResponderImplantALRITRA>() : null;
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
		caster.ModifyEffectParameters(effectName, spellParameters);
		return caster;
	}
}
