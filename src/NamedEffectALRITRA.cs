/*
 * Abstract base for named effects that keeps a source and a target object and sends material-swap
 * lookups to a responder component on one of them. Awake makes the instance its own effect root,
 * and the pause hooks are empty virtuals for subclasses to fill.
 */
using System;
using UnityEngine;

public abstract class NamedEffectALRITRA : EffectGroupALRITRA, IEffectRootALRITRA
{
	public string effectName = "Unknown";

	public GameObject effectSource;

	public GameObject effectTarget;

	[NonSerialized]
	public Transform mountPoint;

	protected override void Awake()
	{
		// Marks this instance as the root of its own effect tree; base Awake is not called here.
		effectRoot = this;
	}

	public virtual void PauseEffect()
	{
	}

	public virtual void UnpauseEffect()
	{
	}

	public virtual SwappableMaterialImplantALRITRA[] GetSwappableMaterials(string actorString, string categoryString)
	{
		EffectResponderImplantALRITRA implant = null;
		// Lowercasing makes the actor match case-insensitive; any unmatched string leaves implant
		// null, so the method returns null.
		switch(actorString.ToLower())
		{
		case "default":
			// "default" prefers the target's responder and falls back to the source's, e.g. a
			// target without a responder yields the source's.
			implant = ((effectTarget == null) ? null : effectTarget.GetComponent<EffectResponderImplantALRITRA>());

			if(implant == null)
			{
				implant = ((effectSource == null) ? null : effectSource.GetComponent<EffectResponderImplantALRITRA>());
			}

			break;
		case "target":
			implant = ((effectTarget == null) ? null : effectTarget.GetComponent<EffectResponderImplantALRITRA>());
			break;
		case "source":
			implant = ((effectSource == null) ? null : effectSource.GetComponent<EffectResponderImplantALRITRA>());
			break;
		}

		// Passes effectName so the responder can pick materials for this specific effect.
		return (implant == null) ? null : implant.GetSwappableMaterials(effectName, categoryString);
	}

	public virtual GameObject GetEffectTarget()
	{
		return effectTarget;
	}

	public virtual GameObject GetEffectSource()
	{
		return effectSource;
	}
}
