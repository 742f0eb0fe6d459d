using UnityEngine;

/// <summary>
/// The ring itself, spawned by RingOfFire: its children (cluster spawner, mob burner, zodiacs,
/// light, crackle) find it on their parent and read the ring's settings from it.
/// </summary>
[AddComponentMenu("")]
public class ROF_FireRing : ROF_FireRingBase
{
}
