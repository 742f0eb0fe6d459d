/*
 * Container for child effects that removes itself once its live children are gone. Start counts
 * the children that are inactive, and while autoDestroyWhenChildless is set, LateUpdate destroys
 * the group once the child count falls to that number. InitEffectGroupInstance links the group to
 * its effect root, renames it and may hide it in the hierarchy. EndContainerWaitState releases
 * waiting children through TraverseAndCallOnContinue.
 */
using UnityEngine;

[AddComponentMenu("ReadyMade FX/Misc/Effect Group")]
public class EffectGroupALRITRA : MonoBehaviour, IEffectContainerALRITRA
{
    [System.NonSerialized]
    public IEffectRootALRITRA effectRoot;
    [System.NonSerialized]
    public int groupIndex; // can be set for arbitrary reasons
    [System.NonSerialized]
    public bool groupWillWait;

    /// <summary>
    /// Number of children inactive at Start; these are never counted as live effects.
    /// </summary>
    private int inactiveCount;
    
    protected bool autoDestroyWhenChildless = true;

    public virtual bool StartEffectsInWaitState() {
        return groupWillWait;
    }
    protected virtual void Awake() {
    }

    protected virtual void Start() {
        inactiveCount = 0;
        foreach (Transform child in transform) {
            if (child.gameObject.activeSelf == false) {
                inactiveCount++;
            }
        }
    }
    protected virtual void LateUpdate() {
        if (autoDestroyWhenChildless && HasActiveChildEffects() == false) {
            Destroy(gameObject);
            return;
        }
    }

    public virtual void OnInterruptEffect() {
        
    }
    public void InitEffectGroupInstance(IEffectRootALRITRA effectRoot, string name, bool hideInHierarchy) {
        this.effectRoot = effectRoot;
        
        if (name != null) {
            gameObject.name = name;
        }
        // Hiding is skipped whenever ALRITRACore.DoNotHideEffects returns true.
        if (hideInHierarchy && !ALRITRACore.DoNotHideEffects()) {
            gameObject.hideFlags |= HideFlags.HideInHierarchy;
        }
        if (effectRoot == null) {
            Debug.LogWarning(this.GetType().Name + ": Effect-group initialized with null effectRoot. => " + name);
        }
    }
    /// <summary>
    /// Only direct children start a traversal; deeper nodes are reached through their parents.
    /// </summary>
    protected void EndContainerWaitState()
    {
        for (int i = 0; i < transform.childCount; i++) {
            TraverseAndCallOnContinue(transform.GetChild(i));
        }
    }
    /// <summary>
    /// Depth-first: descendants receive OnContinue before the node itself, unless the node blocks
    /// propagation. Inactive nodes, and nodes without EffectTimingALRITRA or TechEffectOneShotALRITRA,
    /// end the descent, so their subtrees are skipped.
    /// </summary>
    public static void TraverseAndCallOnContinue(Transform root) {
        if (!root.gameObject.activeInHierarchy) {
            return;
        }
        IContinuableALRITRA waitScript = root.GetComponent<EffectTimingALRITRA>();
        if (waitScript == null) {
            waitScript = root.GetComponent<TechEffectOneShotALRITRA>();
        }
        if (waitScript == null) {
            return;
        }
        
        if (!waitScript.DoNotPropagateOnContinue()) {
            for (int i = 0; i < root.childCount; i++) {
                TraverseAndCallOnContinue(root.GetChild(i));
            }
        }
        waitScript.OnContinue();
    }
    
    /// <summary>
    /// Compares counts only. With 3 children, 1 of them inactive at Start, inactiveCount is 1, and
    /// the group counts as childless once two children are destroyed and childCount falls to 1. A
    /// child deactivated after Start still counts as live.
    /// </summary>
    protected bool HasActiveChildEffects() {
        return (transform.childCount > inactiveCount);
    }
    
    protected static void LogVerbose(string message) {
        ALRITRACore.LogVerbose(message);
    }
}
