using UnityEngine;

/// <summary>
/// The Constructor's casting flames, with the ring's settings of ROF_FireRingBase.
/// </summary>
[AddComponentMenu("")]
public class ROF_CastingFX_Constructor : ROF_FireRingBase
{
	public Transform rightHandMount;
}
