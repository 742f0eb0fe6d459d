/*
 * Named explosion whose explosionParameters gate its shock ring children: the projector ring needs
 * enableShockRing and projectorZodiacs, and the quad ring needs enableShockRing and planarZodiacs.
 * Start begins the effect on the target's responder when ResolveExplosionTarget returns one.
 */
using UnityEngine;
using System;


//
// EFFECT GROUP: Fiery Explosion
//
[AddComponentMenu("")]
public class FieryExplosion : NamedEffectALRITRA
{
	//
	// INSPECTOR FIELDS: public, visible in inspector

	[Serializable] public class FXP_Parameters
	{
		/// <summary>
		/// No initializer, so planar rings stay off unless the inspector or a responder sets this.
		/// </summary>
		public bool planarZodiacs;
		
		public bool enableShockRing = true;
		public bool projectorZodiacs = true;
	}

	
	//
	// PUBLIC FIELDS

	public FXP_Parameters	explosionParameters;


	//
	// BASE OVERRIDES

	protected override void Start()
	{
		base.Start();

		EffectResponderImplantALRITRA responder = ResolveExplosionTarget();

		if (responder != null)
			responder.OnBeginEffect(effectName, effectTarget, this.gameObject);
	}

	private EffectResponderImplantALRITRA ResolveExplosionTarget()
	{
		if (effectTarget == null)
			return null;

		EffectResponderImplantALRITRA responder = effectTarget.GetComponent<EffectResponderImplantALRITRA>();

		if (responder == null)
			return null;

		if (responder.IsValidEffectResponder(effectName, effectTarget, this.gameObject))
		{
			responder.ModifyEffectParameters(effectName, explosionParameters);

			return responder;
		}
		else
		{
			// This generic fallback accepts the target but leaves explosionParameters as they are.
			if (responder.IsValidEffectResponder("Generic Explosion", effectTarget, this.gameObject))
				return responder;
		}

		return null;
	}
}
