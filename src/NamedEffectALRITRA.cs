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
		// Registers this effect as its own root, replacing the base Awake rather than calling it.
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
		EffectResponderImplantALRITRA effectResponderImplantALRITRA = null;
		// Actor names match case-insensitively; any name other than default, target or source
		// leaves no responder, so null is returned.
		switch(actorString.ToLower())
		{
		case "default":
			// Default prefers the target's responder and falls back to the source only when the
			// target is missing or has none.
			effectResponderImplantALRITRA = ((!(effectTarget != null)) ? null : effectTarget.GetComponent<EffectResponderImplantALRITRA>());

			if(effectResponderImplantALRITRA == null)
			{
				effectResponderImplantALRITRA = ((!(effectSource != null)) ? null : effectSource.GetComponent<EffectResponderImplantALRITRA>());
			}

			break;
		case "target":
			effectResponderImplantALRITRA = ((!(effectTarget != null)) ? null : effectTarget.GetComponent<EffectResponderImplantALRITRA>());
			break;
		case "source":
			effectResponderImplantALRITRA = ((!(effectSource != null)) ? null : effectSource.GetComponent<EffectResponderImplantALRITRA>());
			break;
		}

		// Null when no responder was found; otherwise materials are looked up by this effect's
		// name.
		return (!(effectResponderImplantALRITRA != null)) ? null : effectResponderImplantALRITRA.GetSwappableMaterials(effectName, categoryString);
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
