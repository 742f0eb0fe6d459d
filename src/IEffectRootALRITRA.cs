using UnityEngine;

/// <summary>
/// The effect that a group or tech effect reports to: who cast it, who it targets, and the
/// swappable materials of those actors.
/// </summary>
public interface IEffectRootALRITRA
{
	GameObject GetEffectTarget();

	GameObject GetEffectSource();

	SwappableMaterialImplantALRITRA[] GetSwappableMaterials(string actorString, string categoryString);
}
