/*
 * Gives a renderer a single material slot that effects can borrow. The first effect to call
 * ReplaceMaterial saves the original, and only the effect whose ID currently owns the slot can
 * restore it. Ownership is held in ownerEffectID, and the object's own instance ID means the slot
 * is free. Flavor mappings are indexed at Awake, so FindMaterialBlockByFlavor can hand out
 * material and shader-property blocks by flavor string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ReadyMade FX/Implants/Swappable Material Implant")]
public class SwappableMaterialImplantALRITRA : MonoBehaviour
{
    [Serializable]
    public class FlavorToMaterialMapping
    {
        public Material  flavorMaterial;
        public string    flavorString    = string.Empty;
        public string    shaderProperty;
    };

    public string                   categoryString		= string.Empty;
    public FlavorToMaterialMapping  []flavorMappings;

    Dictionary<string, MaterialSwapAgentALRITRA.MaterialBlock>  flavorDict = new Dictionary<string, MaterialSwapAgentALRITRA.MaterialBlock>();

    protected Renderer    thisRenderer;
    private   int         unclaimedID;
    private   int         ownerEffectID;
    private   Material    savedMaterial;

    protected virtual void Awake() 
    {
        this.thisRenderer = GetComponent<Renderer>();

        // The object's own instance ID serves as the "no owner" value.
        this.unclaimedID = gameObject.GetInstanceID();
        this.ownerEffectID = this.unclaimedID;

        foreach (FlavorToMaterialMapping imapping in flavorMappings) {
            if (imapping != null) {
                // When two mappings share a flavor string, the later one replaces the earlier.
                this.flavorDict[imapping.flavorString] = new MaterialSwapAgentALRITRA.MaterialBlock {
                    material = imapping.flavorMaterial,
                    shaderProperty =  imapping.shaderProperty
                };
            }
        }
    }

    protected virtual void Start()
    { 
        enabled = false;
    }

    void OnDestroy()
    {
        // The saved original is destroyed only while some effect owns the slot; otherwise it is
        // the renderer's current material, which the next line destroys.
        if ( this.ownerEffectID != this.unclaimedID ) {
            DestroyImmediate(savedMaterial);
        }
        DestroyImmediate(thisRenderer.material);
    }


    public void ReplaceMaterial(Material replacementMaterial, int effectID)
    {
        if (replacementMaterial == null) {
            return;
        }
        // The original is saved only when the slot is free. Example: effect 7 claims it, then
        // effect 9 does; savedMaterial still holds the original, and RestoreMaterial(7) then does
        // nothing because 9 is the owner.
        if (this.ownerEffectID == this.unclaimedID) {
            this.savedMaterial = this.thisRenderer.material;
        }
        this.ownerEffectID = effectID;
        this.thisRenderer.material = replacementMaterial;
    }

    public void RestoreMaterial(int effectID)
    {
        if (effectID == this.ownerEffectID && thisRenderer != null) {
            this.thisRenderer.material = savedMaterial;
            this.ownerEffectID = this.unclaimedID;
        }
    }

    public MaterialSwapAgentALRITRA.MaterialBlock FindMaterialBlockByFlavor(string flavorString)
    {
		if (flavorString == null) {
			return null;
		}
		MaterialSwapAgentALRITRA.MaterialBlock material;

		// An unknown flavor leaves material at its default of null.
		flavorDict.TryGetValue(flavorString, out material );

		return material;
    }
}
