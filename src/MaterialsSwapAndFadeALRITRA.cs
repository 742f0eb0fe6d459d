using UnityEngine;

/// <summary>
/// Swaps the materials of the effect's actors for a flavour's material through the active phase,
/// fading them with the timing, and restores them at its end.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Materials Swap And Fade")]
public class MaterialsSwapAndFadeALRITRA : TechEffectALRITRA
{
	public MaterialSwapAgentALRITRA.MaterialsToModify[] materialsToModify;

	protected override void InitParameters()
	{
		foreach (MaterialSwapAgentALRITRA.MaterialsToModify entry in materialsToModify)
		{
			SwappableMaterialImplantALRITRA[] swappables = (effectRoot != null) ? effectRoot.GetSwappableMaterials(entry.actorString, entry.categoryString) : null;
			entry.swapAgent = new MaterialSwapAgentALRITRA(swappables, entry.flavorString, entry.shaderProperty, GetInstanceID());
		}
	}

	public override void OnActivate()
	{
		foreach (MaterialSwapAgentALRITRA.MaterialsToModify entry in materialsToModify)
		{
			entry.swapAgent.ReplaceMaterials();
		}
	}

	public override void OnUpdate()
	{
		if (timing.fadeChanged)
		{
			foreach (MaterialSwapAgentALRITRA.MaterialsToModify entry in materialsToModify)
			{
				entry.swapAgent.FadeMaterials(timing.fadeLevel);
			}
		}
	}

	public override void OnDeactivate()
	{
		foreach (MaterialSwapAgentALRITRA.MaterialsToModify entry in materialsToModify)
		{
			entry.swapAgent.RestoreMaterials();
		}
	}
}
