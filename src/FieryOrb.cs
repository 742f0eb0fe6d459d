/*
 * Handles missile lifecycle messages for a fiery orb. A fizzle spawns impactPrefabs.fizzle with no
 * target; an impact spawns the prefab PickImpactPrefab chooses for the hit object and targets it.
 * Both then broadcast OnStopEffect to this object and its children, and an impact is also
 * forwarded to missileOwner.
 */
using UnityEngine;
using System;


//
// EFFECT GROUP: Fiery Orb
//
[AddComponentMenu("")]
public class FieryOrb : MissileEffectALRITRA
{
	//
	// BASE OVERRIDES

	public void OnMissileLaunch()
	{
	}

	public void OnMissileFizzle(MissileDriveALRITRA.OnFizzleParams fizzleParams)
	{
		// Fizzle VFX
		if (impactPrefabs.fizzle != null)
		{
			NamedEffectALRITRA fizzleVFX	= UnityEngine.Object.Instantiate(impactPrefabs.fizzle, fizzleParams.fizzlePosition, fizzleParams.fizzleRotation);
			
			// Spawned effects inherit this orb's effectSource and are hidden only when
			// hideChildEffects is set and ALRITRACore.DoNotHideEffects returns false.
			if (fizzleVFX != null)
			{
				// Perform instance setup common to all effects
				if (hideChildEffects && !ALRITRACore.DoNotHideEffects())
					fizzleVFX.gameObject.hideFlags |= HideFlags.HideInHierarchy;
				
				fizzleVFX.effectSource		= this.effectSource;
				fizzleVFX.effectTarget		= null;
			}
		}
	
		// Lifecycle events
		BroadcastMessage("OnStopEffect");
	}

	public void OnMissileImpact(MissileDriveALRITRA.OnImpactParams impactParams)
	{
		// Impact VFX
		NamedEffectALRITRA impactVFX = PickImpactPrefab(impactParams.impactedObject);

		if (impactVFX != null)
		{
			// Instance an impactVFX
			NamedEffectALRITRA impactFX	= UnityEngine.Object.Instantiate(impactVFX, impactParams.impactPosition, impactParams.impactRotation);
			
			if (impactFX != null)
			{
				// Perform instance setup common to all effects
				if (hideChildEffects && !ALRITRACore.DoNotHideEffects())
					impactFX.gameObject.hideFlags |= HideFlags.HideInHierarchy;
				
				impactFX.effectSource		= this.effectSource;
				impactFX.effectTarget		= impactParams.impactedObject;
			}
		}

		// Lifecycle events
		BroadcastMessage("OnStopEffect");

		// DontRequireReceiver lets the owner lack an OnMissileImpact handler without raising an
		// error.
		if (missileOwner != null)
			missileOwner.SendMessage("OnMissileImpact", impactParams, SendMessageOptions.DontRequireReceiver);
	}

}
