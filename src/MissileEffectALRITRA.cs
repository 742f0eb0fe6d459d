/*
 * Abstract missile effect that holds the impact prefabs and a runtime owner reference.
 * PickImpactPrefab chooses which prefab to use for a hit.
 */
using UnityEngine;
using System;

public abstract class MissileEffectALRITRA : NamedEffectALRITRA {
    
    [Serializable]
    public class ImpactPrefabs {
        public NamedEffectALRITRA primary;
        public NamedEffectALRITRA secondary;
        public NamedEffectALRITRA fizzle;
    }
    
    public bool hideChildEffects;
	public ImpactPrefabs impactPrefabs;
    
    // internal usage
    [NonSerialized]
    public GameObject missileOwner;

    	protected NamedEffectALRITRA PickImpactPrefab(GameObject impactedObject) {
		NamedEffectALRITRA impactPrefab = impactPrefabs.fizzle;
		// Instance IDs identify the exact object. A hit on effectTarget prefers primary and any
		// other hit prefers secondary, each falling back to the other.
		if (impactedObject.GetInstanceID() == effectTarget.GetInstanceID()) {
			impactPrefab = (impactPrefabs.primary != null ? impactPrefabs.primary : impactPrefabs.secondary);
		} else {
			impactPrefab = (impactPrefabs.secondary != null ? impactPrefabs.secondary : impactPrefabs.primary);
		}
		return impactPrefab;
	}
}
