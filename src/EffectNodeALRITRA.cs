using UnityEngine;

/// <summary>
/// A node (pivot) inside an effect group that holds child effects of its own; as a group, it is
/// removed once they are done.
/// </summary>
[AddComponentMenu("ReadyMade FX/Misc/Effect Node")]
public class EffectNodeALRITRA : EffectGroupALRITRA
{
}
