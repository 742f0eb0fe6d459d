using UnityEngine;

/// <summary>
/// A mesh that is shown for the active phase only; subclasses animate it.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Mesh")]
public class MeshALRITRA : TechEffectALRITRA
{
	Renderer meshRenderer;

	protected override void Awake()
	{
		meshRenderer = GetComponent<Renderer>();
		meshRenderer.enabled = false;
		base.Awake();
	}

	public override void OnActivate()
	{
		meshRenderer.enabled = true;
	}

	public override void OnDeactivate()
	{
		meshRenderer.enabled = false;
	}
}
