using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Swaps the materials of a set of swappable-material implants for the material of one flavour,
/// fades a colour property of the swapped-in materials, and puts the originals back.
/// </summary>
public class MaterialSwapAgentALRITRA
{
	// A flavour's material and the colour property that fades it.
	public class MaterialBlock
	{
		public Material material;
		public string shaderProperty;
	}

	// Which materials an effect swaps: those of the actor's ("default", "target" or "source")
	// implants in the category ("Any" for all), for the flavour's material.
	[Serializable]
	public class MaterialsToModify
	{
		public string actorString = "default";
		public string categoryString = "Any";
		public string flavorString;
		// replaces the flavour's own property when set
		public string shaderProperty;

		[NonSerialized]
		public MaterialSwapAgentALRITRA swapAgent;
	}

	int effectID;
	List<SwappableMaterialImplantALRITRA> implants = new List<SwappableMaterialImplantALRITRA>();
	List<Material> materials = new List<Material>();
	List<string> properties = new List<string>();

	public MaterialSwapAgentALRITRA(SwappableMaterialImplantALRITRA[] swappables, string flavorString, string shaderProperty, int effectID)
	{
		this.effectID = effectID;
		if (swappables == null)
		{
			return;
		}
		foreach (SwappableMaterialImplantALRITRA swappable in swappables)
		{
			MaterialSwapAgentALRITRA.MaterialBlock block = swappable.FindMaterialBlockByFlavor(flavorString);
			if (block != null && block.material != null)
			{
				implants.Add(swappable);
				// Each implant gets its own copy, which it may destroy along with its renderer.
				materials.Add(UnityEngine.Object.Instantiate(block.material));
				properties.Add(string.IsNullOrEmpty(shaderProperty) ? block.shaderProperty : shaderProperty);
			}
		}
	}

	public void ReplaceMaterials()
	{
		for (int i = 0; i < implants.Count; i++)
		{
			implants[i].ReplaceMaterial(materials[i], effectID);
		}
	}

	// Sets the alpha of the colour property of each renderer's material, the swapped-in one.
	public void FadeMaterials(float fadeLevel)
	{
		for (int i = 0; i < implants.Count; i++)
		{
			if (!string.IsNullOrEmpty(properties[i]))
			{
				Material material = implants[i].GetComponent<Renderer>().material;
				Color color = material.GetColor(properties[i]);
				color.a = fadeLevel;
				material.SetColor(properties[i], color);
			}
		}
	}

	public void RestoreMaterials()
	{
		for (int i = 0; i < implants.Count; i++)
		{
			implants[i].RestoreMaterial(effectID);
			UnityEngine.Object.Destroy(materials[i]);
		}
	}

	public void DisableRenderers()
	{
		foreach (SwappableMaterialImplantALRITRA implant in implants)
		{
			implant.GetComponent<Renderer>().enabled = false;
		}
	}
}
