/*
 * Tracks which selectable object the pointer is over, turns a quick left-click into a selection,
 * and runs a separate free-targeting mode in which a click places an anchor on the surface under
 * the mouse. Other components reach the instance set in Awake through static wrappers, reporting
 * hover with SetRolloverObject and ClearRolloverObject, while Update reads the mouse each frame. A
 * press stores the hovered object as pending and a release within half a second makes it the
 * selection, highlighting it through its SelectableObjectImplantALRITRA and spawning a selectron
 * effect on it. Free targeting reports placement or cancellation to a receiver by SendMessage.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("ReadyMade FX/Selection/Rollover Selection Manager")]
public class RolloverSelectionManagerALRITRA : MonoBehaviour
{

    /// <summary>
    /// Handed to the receiver's OnFreeTargetPlacement handler; selectron is null when the
    /// free-targeting effect did not spawn.
    /// </summary>
    public class OnFreeTargetPlacementArg
    {
        public Transform anchor;
        public NamedEffectALRITRA selectron;
    };

    public Light rolloverLight;
    /// <summary>
    /// Left at 0, Start replaces it with the scene-wide rollover mask.
    /// </summary>
    public LayerMask rolloverLayer = (LayerMask)0;
    public NamedEffectALRITRA selectronPrefab;
    public NamedEffectALRITRA freeTargetingSelectronPrefab;
    public Transform freeTargetingAnchor;
    public LayerMask freeTargetingLayers = (LayerMask)0;

    /// <summary>
    /// Every static wrapper goes through this field, so they reach the most recently awoken
    /// instance.
    /// </summary>
    private static RolloverSelectionManagerALRITRA singleton;
    /// <summary>
    /// Layer index handed to Highlight; -1 until Start resolves it.
    /// </summary>
    private int rolloverLayerID = -1;
    private GameObject rolloverObject = null;
    private GameObject pendingObject = null;
    private GameObject selectedObject = null;
    private NamedEffectALRITRA liveSelectron = null;
    /// <summary>
    /// Time.time of the last press, which finalizeSelection compares against to decide whether the
    /// release counts as a click.
    /// </summary>
    private float pendingTime = 0.0f;

    // Free Targeting Support
    private NamedEffectALRITRA liveFreeTargetSelectron = null;
    private bool isFreeTargeting = false;
    private GameObject freeTargetingReceiver = null;

    // One & Only
    private void Awake()
    {
        singleton = this;
    }

    void Start()
    {
        if (0 == rolloverLayer)
            rolloverLayer = ALRITRACore.GetRolloverLayerMask();

        // Only the lowest set layer is used, so a mask of value 256 gives layer 8.
        rolloverLayerID = ALRITRACore.ExtractLayerFromLayerMask(rolloverLayer);

        // Preferred high attention light
        if (null != rolloverLight)
        {
            // Without a rollover layer the light's culling mask supplies one; otherwise the light
            // is limited to the rollover layer so it lights only objects on it.
            if (-1 == rolloverLayerID)
                rolloverLayerID = ALRITRACore.ExtractLayerFromLayerMask(rolloverLight.cullingMask);
            else
                rolloverLight.cullingMask = rolloverLayer;
        }
    }

    void Update()
    {
        if (isFreeTargeting)
        {
            // The anchor follows surfaces on freeTargetingLayers within 100 units of the camera;
            // when the ray misses, it stays where it last was.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit rch;
            if (Physics.Raycast(ray, out rch, 100.0f, freeTargetingLayers))
            {
                freeTargetingAnchor.position = rch.point;
            }

            if (Input.GetMouseButtonDown(0))
            {
                if (null != freeTargetingAnchor)
                    _PlaceFreeTarget();
                else
                    _CancelFreeTargeting();
            }
        }
        else if (0 == GUIUtility.hotControl)
        {
            // hotControl is 0 when no IMGUI control holds the mouse, so clicks on GUI do not start
            // or finish a selection.
            if (Input.GetMouseButtonDown(0))
            {
                makePendingSelection();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                finalizeSelection();
            }
        }

        if (null != rolloverLight)
            rolloverLight.transform.rotation = Camera.main.transform.rotation;
    }

    public static bool IsFreeTargeting()
    {
        return singleton.isFreeTargeting;
    }

    public static GameObject GetSelectedObject()
    {
        return singleton._GetSelectedObject();
    }

    public static void SetRolloverObject(GameObject go)
    {
        singleton._SetRolloverObject(go);
    }

    public static void ClearRolloverObject(GameObject go)
    {
        singleton._ClearRolloverObject(go);
    }

    public static void ClearSelectedObject(GameObject go)
    {
        singleton._ClearSelectedObject(go);
    }

    public static void BeginFreeTargeting(GameObject receiver)
    {
        singleton._BeginFreeTargeting(receiver);
    }

    public static void CancelFreeTargeting()
    {
        singleton._CancelFreeTargeting();
    }

    public static void ReplaceSelectronPrefab(NamedEffectALRITRA selectronPrefab)
    {
        singleton._ReplaceSelectronPrefab(selectronPrefab);
    }

    private GameObject _GetSelectedObject()
    {
        return selectedObject;
    }

    /// <summary>
    /// Objects tagged Player never highlight, and the object must carry a
    /// SelectableObjectImplantALRITRA. Repeating the current object does nothing; switching
    /// unhighlights the old one unless it is the selection, which keeps its highlight.
    /// </summary>
    private void _SetRolloverObject(GameObject rolloverObject_)
    {
		// Ignore dude-objs
		if (rolloverObject_.tag == "Player")
			return;

        if (rolloverObject != null)
        {
            if (rolloverObject.GetInstanceID() == rolloverObject_.GetInstanceID())
                return;

            if (null == selectedObject || rolloverObject.GetInstanceID() != selectedObject.GetInstanceID())
                rolloverObject.GetComponent<SelectableObjectImplantALRITRA>().Unhighlight();
        }

        rolloverObject = rolloverObject_;
        rolloverObject.GetComponent<SelectableObjectImplantALRITRA>().Highlight(rolloverLayerID);
    }

    private void _ClearRolloverObject(GameObject rolloverObject_)
    {
        // Only the current rollover object can clear itself, so a late clear from an object
        // already replaced does nothing.
        if (null == rolloverObject || rolloverObject.GetInstanceID() != rolloverObject_.GetInstanceID()) 
            return;

        if (null == selectedObject || rolloverObject.GetInstanceID() != selectedObject.GetInstanceID())
            rolloverObject.GetComponent<SelectableObjectImplantALRITRA>().Unhighlight();

        rolloverObject = null;
    }

    private void _ClearSelectedObject(GameObject selectedObject_)
    {
        if (null == selectedObject || selectedObject.GetInstanceID() != selectedObject_.GetInstanceID())
            return;

        selectedObject.GetComponent<SelectableObjectImplantALRITRA>().Unhighlight();
        selectedObject = null;
    }

    // Receiving object must have a SendMessage catcher by the same signature
    private void _BeginFreeTargeting(GameObject receiver)
    {
        // Ignored while a session runs or when the anchor or prefab is missing.
        if (isFreeTargeting || null == freeTargetingAnchor || null == freeTargetingSelectronPrefab)
            return;

        freeTargetingReceiver = receiver;

        isFreeTargeting = true;
        freeTargetingAnchor.gameObject.SetActive(true);

        Transform anchor = freeTargetingAnchor;
        NamedEffectALRITRA selectron = Object.Instantiate(freeTargetingSelectronPrefab, anchor.position, anchor.rotation);
        // On failure a warning and an on-screen message are shown and the session stays active
        // without a selectron, so a click still places the anchor.
        if (null == selectron)
        {
            string effectName = freeTargetingSelectronPrefab.effectName;
            Debug.LogWarning(GetType().Name + ": Free-targeting selectron effect \"" + effectName + "\" failed to instantiate. => " + name);
            ALRITRACore.DisplayTextMessage("Failed to launch <i>" + effectName + "</i>");
            return;
        }
        selectron.effectSource = null;
        selectron.effectTarget = freeTargetingAnchor.gameObject;

        liveFreeTargetSelectron = selectron;
    }

    private void _CancelFreeTargeting()
    {
        if (!isFreeTargeting)
            return;

        isFreeTargeting = false;
        // The anchor is hidden only when a selectron exists, while OnFreeTargetCancel is sent
        // either way; without DontRequireReceiver, Unity reports an error if the receiver has no
        // such handler.
        if (null != liveFreeTargetSelectron)
        {
            freeTargetingAnchor.gameObject.SetActive(false);
            liveFreeTargetSelectron.OnInterruptEffect();
            liveFreeTargetSelectron = null;
        }

        if (null != freeTargetingReceiver)
            freeTargetingReceiver.SendMessage("OnFreeTargetCancel");
    }

    private void _PlaceFreeTarget()
    {
        if (!isFreeTargeting)
            return;

        // This session, its anchor and selectron are ended before notifying, so the receiver can
        // start a new free-targeting session in its handler.
        isFreeTargeting = false;
        // Kept in a local so the receiver still gets the selectron after the field is cleared.
        NamedEffectALRITRA selectron = liveFreeTargetSelectron;
        if (null != liveFreeTargetSelectron)
        {
            freeTargetingAnchor.gameObject.SetActive(false);
            // Wait until the next update frame to remove
            StartCoroutine(InterruptSelectron_Routine(liveFreeTargetSelectron));
            liveFreeTargetSelectron = null;
        }

        if (null != freeTargetingReceiver)
        {
            OnFreeTargetPlacementArg arg = new OnFreeTargetPlacementArg();
            arg.anchor = freeTargetingAnchor.transform;
            arg.selectron = selectron;
            freeTargetingReceiver.SendMessage("OnFreeTargetPlacement", arg);
        }
    }

    /// <summary>
    /// SendMessage runs the receiver's handler immediately, so waiting one frame lets that handler
    /// still use arg.selectron before it is interrupted.
    /// </summary>
    IEnumerator InterruptSelectron_Routine(NamedEffectALRITRA selectron)
    {
        yield return null;
        selectron.OnInterruptEffect();
    }

    /// <summary>
    /// With an object selected, its selectron is rebuilt at once from the new prefab.
    /// </summary>
    private void _ReplaceSelectronPrefab(NamedEffectALRITRA _selectronPrefab)
    {
        selectronPrefab = _selectronPrefab;

        if (null != selectedObject)
            highlightSelectedObject(selectedObject);
    }

    /// <summary>
    /// Interrupts the existing selectron before spawning another, so at most one is live; with a
    /// null object or prefab the old one is just removed.
    /// </summary>
    private void highlightSelectedObject(GameObject selectedObject)
    {
        if (null != liveSelectron)
        {
            liveSelectron.OnInterruptEffect();
            liveSelectron = null;
        }

        if (null != selectedObject && null != selectronPrefab)
        {
            Transform anchor = selectedObject.transform;
            NamedEffectALRITRA selectron = Object.Instantiate(selectronPrefab, anchor.position, anchor.rotation);
            if (null == selectron)
            {
                string effectName = selectronPrefab.effectName;
                Debug.LogWarning(GetType().Name + ": Selectron effect \"" + effectName + "\" failed to instantiate. => " + name);
                ALRITRACore.DisplayTextMessage("Failed to launch <i>" + effectName + "</i>");
                return;
            }
            selectron.effectSource = null;
            selectron.effectTarget = selectedObject;

            liveSelectron = selectron;
        }
    }

    /// <summary>
    /// The press time is recorded even when nothing else changes, so each press restarts the click
    /// timer. A previous pending object loses its highlight unless it is the selection.
    /// </summary>
    private void makePendingSelection()
    {
        pendingTime = Time.time;

        if (rolloverObject == pendingObject)
            return;

        if (null == rolloverObject)
            return;

        if (null != pendingObject && pendingObject != selectedObject)
        {
            SelectableObjectImplantALRITRA soi = pendingObject.GetComponent<SelectableObjectImplantALRITRA>();
            soi.Unhighlight();
        }

        pendingObject = rolloverObject;
        if (null != pendingObject)
        {
            SelectableObjectImplantALRITRA soi = pendingObject.GetComponent<SelectableObjectImplantALRITRA>();
            soi.Highlight(rolloverLayerID);
        }
    }

    private void finalizeSelection()
    {
        // A release 0.5 seconds or more after the press is not a click: press at 3.0 and release
        // at 3.6 cancels, release at 3.3 continues.
        if (Time.time - pendingTime >= 0.5f)
        {
            pendingObject = null;
            return;
        }

        // Also covers nothing pending and nothing selected, when both are null.
        if (pendingObject == selectedObject)
        {
            pendingObject = null;
            return;
        }

        // A quick click on empty space reaches here with pendingObject null, so the current
        // selection is unhighlighted and cleared.
        if (null != selectedObject)
        {
            SelectableObjectImplantALRITRA soi = selectedObject.GetComponent<SelectableObjectImplantALRITRA>();
            soi.Unhighlight();
        }

        // Do it
        selectedObject = pendingObject;
        if (null != selectedObject)
        {
            SelectableObjectImplantALRITRA soi = pendingObject.GetComponent<SelectableObjectImplantALRITRA>();
            soi.Highlight(rolloverLayerID);
        }

        pendingObject = null;

        // Spawns a selectron for the new selection, or only removes the old one when the selection
        // became null.
        highlightSelectedObject(selectedObject);
    }
}
