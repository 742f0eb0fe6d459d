using UnityEngine;
using System.Collections;

// This script component demonstrates how to launch a named-effect at runtime. It has an associated custom 
// inspector component for cleaner controls in the Unity Editor. All code here is pretty straight forward.
// A chain reaction eventually invokes the Launch() function below.
[AddComponentMenu("")]
public class DemoEffectLauncherALRITRA : DemoActionALRITRA
{
    [System.Serializable]
    public class FreeTargetingParameters
    {
		/// <summary>
		/// Added to the clicked anchor position in world space before the effect is spawned.
		/// </summary>
		public Vector3 anchorOffset  = Vector3.zero;
		public Vector3 rotationOffset = Vector3.zero;
		public Vector3 aimDirection = Vector3.zero;
    }
	
	/// <summary>
	/// Only Use_Free_Target defers the launch until the user clicks. Every other method resolves
	/// the target immediately inside Launch.
	/// </summary>
	public enum TargetingMethod {
		Target_Nothing,
		Target_Self,
		Use_Selected_Target,
		Use_Nearest_Target,
		Pick_Random_Target,
		Use_Specified_Target,
		Use_Free_Target
	};

	public NamedEffectALRITRA launchThisEffect;
    public string autoTargetTag = "NPC";
    public string variantString = string.Empty;
    public bool  sourceResponderRequired = true;
    public GameObject effectSource;
    public GameObject effectTarget;
	public TargetingMethod targeting;
	public FreeTargetingParameters freeTargetingParameters;
    private GameObject liveEffectSource;
    private GameObject liveEffectTarget;
    private string fullEffectName;

    void Start()
    {
        if(launchThisEffect != null) {
            fullEffectName = launchThisEffect.effectName;
            // An empty or null variant leaves the base effect name unchanged. Any other value is
            // appended after a single space.
            if(variantString != null && variantString != string.Empty) {
                fullEffectName += " " + variantString;
            }
        }
    }

    void Update ()
    {
		// The component switches itself off after its first frame. Launch and
		// OnFreeTargetPlacement are plain calls and still work while it is disabled.
		this.enabled = false;
    }
	
	public override void Launch()
	{
		if(targeting == TargetingMethod.Use_Free_Target) {
			if(launchThisEffect == null) {
				Debug.LogWarning(GetType().Name + ": Launch failed, launchThisEffect is missing. => " + name);
				return;
			}
			// This generic targeting mechanism will activate a placement indicator. When the user clicks on the
			// screen, it will fire OnFreeTargetPlacement() below.
			RolloverSelectionManagerALRITRA.BeginFreeTargeting(this.gameObject);
			// Free targeting skips the other pre-launch tests. The effect is created later, when the
			// click arrives, without any responder or warmup checks.
			return;
		}

        if(!tryPreLaunchTests()) {
			return;
		}
		
		// A targeted effect starts at its target, as a free-targeted one starts at its anchor.
		Vector3 position = (liveEffectTarget != null) ? liveEffectTarget.transform.position : launchThisEffect.transform.position;
		NamedEffectALRITRA liveEffect = Object.Instantiate(launchThisEffect, position, launchThisEffect.transform.rotation);

        if(liveEffect == null) {
            Debug.LogWarning(GetType().Name + ": Named-effect \"" + launchThisEffect.effectName + "\" failed" +
                " to instantiate. => " + name);
            ALRITRACore.DisplayTextMessage("Failed to launch <i>" + launchThisEffect.effectName + "</i>");
            return;
        }
        // fullEffectName is built once in Start, so a variant suffix chosen there is applied to
        // each instantiated copy, for example "Fireball" plus variant "Blue" gives "Fireball
        // Blue".
        if(fullEffectName != liveEffect.effectName) {
            liveEffect.effectName = fullEffectName;
        }

        if(!ALRITRACore.DoNotHideEffects()) {
            liveEffect.gameObject.hideFlags |= HideFlags.HideInHierarchy;  // Editor menu can toggle this.
        }

        // These are references so we set them after instantiating. We also cache the contents of effectSource
        // and effectTarget, in liveEffectSource and liveEffectTarget because the user might hide effectSource
        // and effectTarget instead. If this occurs, we don't want liveEffect to go haywire.
        //
        liveEffect.effectSource = liveEffectSource;
        // Launch sets the source and target only after instantiation, so these fields on the copy
        // hold the resolved live values rather than whatever the prefab carried.
        liveEffect.effectTarget = liveEffectTarget;

        // Display a status text message.
		if(liveEffectTarget == null) {
			ALRITRACore.DisplayTextMessage("Launched <i>" + liveEffect.effectName + "</i>");
		}
		else {
			ALRITRACore.DisplayTextMessage("Launched <i>" + liveEffect.effectName + "</i> targeting <i>" + liveEffectTarget.name + "</i>");
		}
	}

	// Free-targeting places target indicator UI in the game scene. The user clicks to drop the indicator
	// at any arbitrary location. RolloverSelectionManagerALRITRA will then respond by calling OnFreeTargetPlacement.
	void OnFreeTargetPlacement(RolloverSelectionManagerALRITRA.OnFreeTargetPlacementArg arg)
	{
		Vector3 anchor = arg.anchor.position;
		Quaternion dir = arg.anchor.rotation;
		
        anchor += freeTargetingParameters.anchorOffset;
        // A non-zero aimDirection replaces the anchor's rotation entirely and rotationOffset is
        // ignored. Only with a zero aimDirection is rotationOffset applied, on top of the anchor's
        // own rotation.
        if(freeTargetingParameters.aimDirection.sqrMagnitude > 0) {
            dir.SetLookRotation(freeTargetingParameters.aimDirection.normalized);
		}
		else {
			// Multiplying on the right applies the Euler offset in the anchor's local frame, for
			// example (0, 90, 0) turns the effect 90 degrees about the anchor's own up axis.
			dir *= Quaternion.Euler(freeTargetingParameters.rotationOffset);
		}

        NamedEffectALRITRA liveEffect = Object.Instantiate(launchThisEffect, anchor, dir);
		
        if(liveEffect == null) {
            Debug.LogWarning(GetType().Name + ": Free targeting named-effect \"" + launchThisEffect.effectName +
                    "\" failed to instantiate. => " + name);
            ALRITRACore.DisplayTextMessage("Failed to launch <i>" + launchThisEffect.effectName + "</i>");
            return;
        }

        if(!ALRITRACore.DoNotHideEffects()) {
            liveEffect.gameObject.hideFlags |= HideFlags.HideInHierarchy;  // Editor menu can toggle this.
        }

        // Assign effectSource if a valid GameObject is provided. Otherwise, getDefaultEffectSource()
		// attempts to find the player's avatar in scene and assigns it instead.
        liveEffectSource = (effectSource != null) ? effectSource : getDefaultEffectSource();
		liveEffect.effectSource = liveEffectSource;
		
		// This will always be the free-targeting anchor.
		liveEffect.effectTarget = arg.anchor.gameObject;
		
		// NamedEffectALRITRA.effectTarget is a fixed target but missiles don't have one. For free-targeting
		// of missiles we can use an auto target.
		if(liveEffect is MissileEffectALRITRA) {
			// For missiles the anchor target set just above is replaced by a random tagged object.
			// If no object carries autoTargetTag, effectTarget ends up null.
			GameObject autoTarget = findRandomTargetWithTag(autoTargetTag);
			liveEffect.effectTarget = autoTarget;
		}
	}

	// This is a demo of a missile's ability to automatically pick a target and engage it. After the given
	// delay, it selects a random game object in scene that has the tag autoTargetTag and engages it.
	IEnumerator Engage_Routine(float delay, MissileEffectALRITRA missile)
	{
		// The target is picked after the delay, so objects tagged during the wait are also
		// candidates.
		yield return new WaitForSeconds(delay);
		GameObject randomTarget = findRandomTargetWithTag(autoTargetTag);
		// DontRequireReceiver means a missile without an OnMissileEngage handler simply ignores
		// the message.
		missile.SendMessage("OnMissileEngage", randomTarget, SendMessageOptions.DontRequireReceiver);
	}

    // Validate & populate all internal content before beginning the launch process.
    //
    private bool tryPreLaunchTests()
    {
        if(launchThisEffect == null) {
            Debug.LogWarning(GetType().Name + ": Launch failed, launchThisEffect is missing. => " + name);
            return false;
        }

        // No effectSource? We can try to default to the player's avatar in a game environment.
        liveEffectSource = effectSource != null ? effectSource : getDefaultEffectSource();

        if(liveEffectSource == null) {
            Debug.LogWarning(GetType().Name + ": Launch failed, effectSource is missing. => " + name);
            return false;
        }

        EffectResponderImplantALRITRA responder = liveEffectSource.GetComponent<EffectResponderImplantALRITRA>();

        // The responder is mandatory only when sourceResponderRequired is set. Otherwise a source
        // without one passes, and the variant and warmup checks below are skipped.
        if(responder == null && sourceResponderRequired) {
            Debug.LogWarning(GetType().Name + ": Launch failed, effectSource lacks an EffectResponderImplantALRITRA" +
                    " component. => " + name);
            return false;
        }

        if(responder != null) {

            // If we configured the launcher with a custom variant string, does the effectResponder even have
            // such an effect in it's effect tables? If not, we'll fallback to using the default variant in the
            // check below. This would be valid behavior if sourceResponderRequired is set to false. Note you can't 
            // configure a demo-launcher with a specific variant in the Unity Editor's inspector panel. We only
            // provide these hooks so that the DemoInterfaceManagerALRITRA can pick a random wand color at startup.
            //
            if(!responder.HasMatchingEffectResponder(fullEffectName)) {
                // The custom variant has no responder here, so fall back to the base effect name.
                // This overwrites fullEffectName for every later launch from this component, so
                // the variant is not retried until Start runs again.
                fullEffectName = launchThisEffect.effectName;
                if(!responder.HasMatchingEffectResponder(fullEffectName) && sourceResponderRequired) {
                    Debug.LogWarning(GetType().Name + ": Launch failed, effectSource lacks a matching responder for " +
                            "\"" + fullEffectName + "\". => " + name);
                    ALRITRACore.DisplayTextMessage("Launch failed: effectSource lacks a matching responder for \""+
                            fullEffectName + "\".");
                    return false;
                }
            }

            // A source still warming up a previous effect refuses a second launch, so effects from
            // one source cannot overlap.
            if(responder.InWarmupPhase()) {
                ALRITRACore.DisplayTextMessage("Launch failed: EffectSource is already launching another effect.");
                return false;
            }
        }

        switch(targeting) 
        {
        case TargetingMethod.Target_Nothing:
            liveEffectTarget = null;
            break;

        case TargetingMethod.Target_Self:
            liveEffectTarget = liveEffectSource;
            // liveEffectSource was already checked for null above, so this branch does not fail in
            // the shown flow.
            if(liveEffectTarget == null) {
                ALRITRACore.DisplayTextMessage("Launch failed: effect requires a target but" +
                        " a null EffectSource cannot be used for self-targeting.");
                return false;
            }
            break;

        case TargetingMethod.Use_Selected_Target:
            liveEffectTarget = getSelectedTarget();
            if(liveEffectTarget == null) {
                ALRITRACore.DisplayTextMessage("Launch failed: effect requires a target but" +
                        " no target is currently selected.");
                return false;
            }
            break;

        case TargetingMethod.Use_Nearest_Target:
            // Distance is measured from the resolved source, which may be the default player
            // avatar rather than effectSource.
            liveEffectTarget = findNearestTargetWithTag(liveEffectSource.transform, autoTargetTag);
            if(liveEffectTarget == null) {
                ALRITRACore.DisplayTextMessage("Launch failed: effect requires a target but no" +
                        " target with tag \"" + autoTargetTag + "\" was found.");
                return false;
            }
            break;

        case TargetingMethod.Pick_Random_Target:
            liveEffectTarget = findRandomTargetWithTag(autoTargetTag);
            if(liveEffectTarget == null) {
                ALRITRACore.DisplayTextMessage("Launch failed: effect requires a target but no" +
                        " target with tag \"" + autoTargetTag + "\" was found.");
                return false;
            }
            break;

        case TargetingMethod.Use_Specified_Target:
            liveEffectTarget = effectTarget;
            if(liveEffectTarget == null) {
                ALRITRACore.DisplayTextMessage("Launch failed: required target is missing.");
				return false;
            }
            break;
        
        // This case is unreachable from Launch, which returns before the tests for free targeting.
        // It leaves liveEffectTarget at its previous value.
        case TargetingMethod.Use_Free_Target:
            break;
        }  // end switch

        return true;
    }

    private GameObject getDefaultEffectSource()
    {
        // This searches the whole scene on every call. It returns null when there is no demo
        // manager or it has no player avatar.
        DemoInterfaceManagerALRITRA demoManager = FindObjectOfType(typeof(DemoInterfaceManagerALRITRA)) as DemoInterfaceManagerALRITRA;

        if(demoManager != null && demoManager.playerAvatar != null) {
            return demoManager.playerAvatar.gameObject;
		}
		return null;
    }

    private GameObject getSelectedTarget()
    {
        return RolloverSelectionManagerALRITRA.GetSelectedObject();
    }

    private GameObject findNearestTargetWithTag(Transform src, string tag)
    {
        Vector3 pos =  src.position;
        GameObject[] objWithTag = GameObject.FindGameObjectsWithTag(tag);
        // Starting at infinity lets the first tagged object always win the first comparison. With
        // no tagged objects the result is null.
        float distance = float.PositiveInfinity;
        GameObject nearestObj = null;

        foreach(GameObject obj in objWithTag) {
            float objDistance = Vector3.Distance(pos, obj.transform.position);
            // The strict less-than keeps the earliest object found when two lie at equal distance.
            if(objDistance < distance) {
                distance = objDistance;
                nearestObj = obj;
            }
        }
        return nearestObj;
    }

    private GameObject findRandomTargetWithTag(string tag)
    {
        GameObject[] objWithTag = GameObject.FindGameObjectsWithTag(tag);
        // This avoids Random.Range(0, 0), since there is nothing to pick from an empty array.
        if(objWithTag.Length == 0) {
            return null;
        }
        // The int overload of Random.Range excludes the maximum, so the index always lies in 0 to
        // Length-1.
        return objWithTag[Random.Range(0, objWithTag.Length)];
    }
}  // end DemoEffectLauncherALRITRA
