using UnityEngine;

/// <summary>
/// A light that is on for the active phase only.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Light")]
public class LightALRITRA : TechEffectALRITRA
{
	Light thisLight;

	protected override void Awake()
	{
		thisLight = GetComponent<Light>();
		thisLight.enabled = false;
		base.Awake();
	}

	public override void OnActivate()
	{
		thisLight.enabled = true;
	}

	public override void OnDeactivate()
	{
		thisLight.enabled = false;
	}
}
