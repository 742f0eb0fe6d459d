using UnityEngine;

/// <summary>
/// A mesh faded by the fade-mesh implant on the same object, following the timing's fade level,
/// and faded out when the active phase ends.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Simple Mesh")]
public class SimpleMeshALRITRA : TechEffectALRITRA
{
	protected FadeMeshImplantBaseALRITRA fadingMesh;

	protected override void Awake()
	{
		fadingMesh = GetComponent<FadeMeshImplantBaseALRITRA>();
		base.Awake();
	}

	public override void OnUpdate()
	{
		if (timing.fadeChanged)
		{
			fadingMesh.ApplyFadeLevel(timing.fadeLevel);
		}
	}

	public override void OnDeactivate()
	{
		fadingMesh.ApplyFadeLevel(0f);
	}
}
