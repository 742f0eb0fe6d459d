/*
 * Named explosion whose explosionParameters are read by its child effect components: the flags
 * gate each child's launch, and globalScale multiplies their sizes, rates, ranges and forces.
 * Start resolves the target's EffectResponderImplantALRITRA and, if one is found, begins the
 * effect on it.
 */
using UnityEngine;
using System;


//
// EFFECT GROUP: Electromantic Blast
//
[AddComponentMenu("")]
public class ElectromanticBlast : NamedEffectALRITRA
{
	//
	// INSPECTOR FIELDS: public, visible in inspector

	[Serializable] public class EB_Parameters
	{
		public float	globalScale		= 1f;
		
		public bool		ballLightning	= true;
		public bool		scorchedEarth	= true;
		public bool		dust			= true;
		public bool		force			= true;
	}


	//
	// PUBLIC FIELDS

	public EB_Parameters	explosionParameters;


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

		// Under its own effectName the responder may adjust explosionParameters; otherwise it is
		// accepted as a "Generic Explosion" with the parameters left unchanged; if neither
		// applies, the result is null.
		if (responder.IsValidEffectResponder(effectName, effectTarget, this.gameObject))
		{
			responder.ModifyEffectParameters(effectName, explosionParameters);

			return responder;
		}
		else
		{
			if (responder.IsValidEffectResponder("Generic Explosion", effectTarget, this.gameObject))
				return responder;
		}

		return null;
	}
}
