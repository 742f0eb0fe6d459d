using UnityEngine;

/// <summary>
/// On a character's child collider: points at the character's effect responder implant.
/// </summary>
[AddComponentMenu("ReadyMade FX/Implants/EffectResponder Implant Proxy")]
public class EffectResponderImplantProxyALRITRA : MonoBehaviour
{
	public EffectResponderImplantALRITRA effectResponderImplant;
}
