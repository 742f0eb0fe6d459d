/*
 * Attaches a selection marker to a target object. Start looks for a responder implant on the
 * target, lets it adjust the parameters and supply mount points, then either hands control to that
 * responder or continues on its own. Continuing runs Selection_Routine, which spawns the main
 * child group at the mount point and moves this object to the mount point every frame until the
 * mount point is gone. An interrupt ends the responder's effect, interrupts the main group, spawns
 * a deselect group and destroys the selectron.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("ReadyMade FX/Selection/Basic Selectron")]
public class BasicSelectronALRITRA : NamedEffectALRITRA
{
    /// <summary>
    /// The NonSerialized references are not stored with the asset; Selection_Routine fills them
    /// before the object is passed to the groups' SetParameters.
    /// </summary>
    [Serializable]
    public class SELE_Parameters {
        [NonSerialized]
        public BasicSelectronALRITRA selectron; // READ ONLY reference to the selectron
        [NonSerialized]
        public Transform mountPoint;        // READ ONLY reference to the effectRoot mountPoint which can be nulled to stop group
        [NonSerialized]
        public Transform centerMountPoint;  // READ ONLY reference to the effectRoot center mountPoint
        public float globalScale = 1.00f;
        public bool projectorZodiacs = true;
        public bool planarZodiacs = false;
        public bool sounds = true;
        public bool lights = true;
    }
    [Serializable]
    public class SELE_ChildEffects {
        public SelectronGroupALRITRA mainPrefab;
        public SelectronGroupALRITRA deselectPrefab;
        public bool hideChildEffects;
    }
    public SELE_Parameters effectParameters;
    public SELE_ChildEffects childEffects;
    
    private EffectResponderImplantALRITRA smartTarget;
    private SelectronGroupALRITRA liveMainGroup;
    private SelectronGroupALRITRA liveDeselectGroup;
    private string responderName;
    private Transform centerMountPoint;
    private bool didGroundConform = false;
    private float groundHeight;
    private Vector3 groundNormal;
    private LayerMask walkable;
    
    protected override void Start() {
        base.Start();
        // Cleared so the inherited childless check does not destroy the selectron, since its
        // groups are instantiated without a parent; its lifetime follows the mount point and
        // interrupts instead.
        autoDestroyWhenChildless = false;
        if (effectTarget == null) {
            Debug.LogWarning(this.GetType().Name + ": Required effectTarget is null. => " + gameObject.name);
            Destroy(gameObject);
            return;
        }
        // get the reference to the responder on the targeted object
        smartTarget = ResolveSmartTarget(out responderName);
        if (smartTarget != null) { // responder with the specific name receives param arg
            smartTarget.ModifyEffectParameters(responderName, effectParameters);
            // Mount points already assigned are kept; only missing ones are requested from the
            // responder, under the constraint names "Anchor" and "CenterAnchor".
            if (mountPoint == null) {
                mountPoint = smartTarget.GetConstraintTransform(responderName, "Anchor");
            }
            if (centerMountPoint == null) {
                centerMountPoint = smartTarget.GetConstraintTransform(responderName, "CenterAnchor");
            }
        }
        SanitizeParameters();
        walkable = ALRITRACore.GetWalkableLayerMask();
        // If neither the inspector nor the responder supplied a mount point, the target's own
        // transform is used.
        if (mountPoint == null) {
            mountPoint = effectTarget.transform;
        }
        // With a responder, the selection starts only once OnContinueEffect arrives; without one,
        // the zero-delay Invoke starts it by itself after Start returns.
        if (smartTarget != null) {
            smartTarget.OnBeginEffect(responderName, effectTarget, gameObject);
        } else {
            Invoke("OnContinueEffect", 0.0f);
        }
    }
    private void OnRenderObject() {
        didGroundConform = false;
    }
    public void OnContinueEffect() {        
        StartCoroutine(Selection_Routine());
    }
    public override void OnInterruptEffect() {
        if (smartTarget != null && responderName != null) {
            smartTarget.OnEndEffect(responderName, gameObject);
        }
        if (liveMainGroup != null) {
            liveMainGroup.BroadcastMessage("OnInterruptEffect", SendMessageOptions.DontRequireReceiver);
        }
        // The deselect group spawns at the mount point's current pose and receives the same
        // parameter object as the main group.
        if (childEffects.deselectPrefab != null) {
            liveDeselectGroup = Instantiate(childEffects.deselectPrefab, mountPoint.position, mountPoint.rotation);
            if (liveDeselectGroup != null) {
                liveDeselectGroup.InitEffectGroupInstance(this, "Selectron (deselect)", childEffects.hideChildEffects);
                liveDeselectGroup.SetParameters(effectParameters);
            }
        }
        Destroy(gameObject);
    }
    IEnumerator Selection_Routine() {
        transform.position = mountPoint.position;
        
        // Filled before SetParameters so the groups can read the selectron and both mount points.
        effectParameters.selectron = this;
        effectParameters.mountPoint = mountPoint;
        effectParameters.centerMountPoint = centerMountPoint;
        
        if (childEffects.mainPrefab != null) {
            liveMainGroup = Instantiate(childEffects.mainPrefab, mountPoint.position, mountPoint.rotation);

            if (liveMainGroup != null) {
                liveMainGroup.InitEffectGroupInstance(this, "Selectron (main)", childEffects.hideChildEffects);
                liveMainGroup.SetParameters(effectParameters);
            }
        }
        yield return null;
        
        // A destroyed Transform compares equal to null in Unity, so removing the mount point ends
        // the loop and destroys the selectron.
        while (true) {
            if (mountPoint == null) {
                Destroy(gameObject);
                break;
            }
            transform.position = mountPoint.position;
            yield return null;
        }
    }
    /// <summary>
    /// Samples the ground around mountPoint. Once the ground is found, later calls reuse it until
    /// OnRenderObject clears the flag; a failed sample is tried again on the next call.
    /// </summary>
    public bool GetGroundConformedData(out float groundHeight, out Vector3 groundNormal) {
        if (didGroundConform) {
            groundHeight = this.groundHeight;
            groundNormal = this.groundNormal;
            return true;
        }
        if (mountPoint != null) {
            bool groundConformed = ALRITRACore.SampleGroundInRange(mountPoint.position, walkable, 0.5f, 0.5f, out this.groundHeight, out this.groundNormal);
            if (groundConformed) { 
                didGroundConform = true;
                groundNormal = this.groundNormal;
                groundHeight = this.groundHeight; 
                return true;
            }
        }
        // A failed sample reports height 0 and a zero normal, so callers must check the return
        // value before using them.
        groundHeight = 0;
        groundNormal = Vector3.zero;
        return false;
    }
    private EffectResponderImplantALRITRA ResolveSmartTarget(out string responderName) {
        if (effectTarget == null) {
            responderName = null;
            return null;
        }
        // get the reference to the responder on the targeted object
        EffectResponderImplantALRITRA smartTarget = effectTarget.GetComponent<EffectResponderImplantALRITRA>();
        if (smartTarget == null) {
            responderName = null;
            return null;
        }
        responderName = effectName;
        // The effect's own name is tried first unless it is null or the generic name. Example:
        // effectName "Ring", no responder accepting "Ring" but one accepting "Basic Selectron",
        // yields the implant with responderName "Basic Selectron".
        if (responderName != null && responderName != "Basic Selectron" && smartTarget.IsValidEffectResponder(responderName, effectTarget, gameObject)) {
            return smartTarget;
        }
        responderName = "Basic Selectron";
        if (smartTarget.IsValidEffectResponder(responderName, effectTarget, gameObject)) {
            return smartTarget;
        }
        // Neither name was accepted, so Start takes the path without a responder.
        responderName = null;
        return null;
    }
    private void SanitizeParameters() {
        // Any scale below 0.01, including zero and negatives, is raised to 0.01; for example -2
        // becomes 0.01.
        if (effectParameters.globalScale < 0.010f) {
            effectParameters.globalScale = 0.010f;
        }
    }
}
