/*
 * Highlights an object on mouse rollover by moving every GameObject that has a renderer under it
 * onto a given layer, then later restoring each one's previous layer. The mouse enter and exit
 * handlers only report this object to RolloverSelectionManagerALRITRA, in play mode only.
 * Highlight and Unhighlight hold the actual layer swap, using savedLayers and isHighlighted to
 * keep the two calls paired.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ReadyMade FX/Implants/Selectable Object Implant")]
public class SelectableObjectImplantALRITRA : MonoBehaviour
{
    public 	bool 	allowSelectionByProxy 	= true;

	bool 	isHighlighted 	= false;

    void Start()
    {
        enabled = false;
    }

    private List<SavedLayerData> savedLayers = new List<SavedLayerData>();

    /// <summary>
    /// Pairs a GameObject with the layer it had before highlighting.
    /// </summary>
    private struct SavedLayerData
    {
        public int layer;
        public GameObject gameObject;
    };

    void OnMouseEnter()
    {
        if ( !Application.isPlaying )
            return;

        RolloverSelectionManagerALRITRA.SetRolloverObject( gameObject );
    }

    void OnMouseExit()
    {
        if ( !Application.isPlaying )
            return;

        RolloverSelectionManagerALRITRA.ClearRolloverObject( gameObject );
    }

	public bool IsHighlighted()
	{
		return this.isHighlighted;
	}

    public void Highlight(int rolloverLayerId)
    {
        // A repeated Highlight does nothing, as does a negative layer id, so the saved layers are
        // never overwritten by highlight layers.
        if (isHighlighted || rolloverLayerId < 0) {
            return;
        }
        Renderer[] ibigar = gameObject.GetComponentsInChildren<Renderer>();

		if (ibigar.Length > 0) {
			SavedLayerData isavedData;

			isavedData = new SavedLayerData();
	        savedLayers.Clear();

			foreach ( Renderer iriggly in ibigar)
			{
				// The struct is reused on each pass, but being a value type, each Add stores a
				// separate copy.
				isavedData.gameObject = iriggly.gameObject;
		        isavedData.layer = isavedData.gameObject.layer;
		        isavedData.gameObject.layer  = rolloverLayerId;
		        savedLayers.Add(isavedData);
			}
		}
		// An object with no renderers stays unhighlighted, so a later Unhighlight does nothing.
		this.isHighlighted = (this.savedLayers.Count > 0);
    }

    public void Unhighlight()
    {
        if (!isHighlighted) {
            return;
        }
        // Each object gets back the layer it had when Highlight ran.
        foreach (SavedLayerData isaveme in savedLayers) {
            isaveme.gameObject.layer = isaveme.layer;
        }
        savedLayers.Clear();
        isHighlighted = false;
    }
}
