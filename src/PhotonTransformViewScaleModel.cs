/*
 * Serializable scale-sync settings: a sync flag, an interpolation mode that starts Disabled, and a
 * speed for each mode.
 */
using System;
using UnityEngine;

[Serializable]
public class PhotonTransformViewScaleModel
{
    public bool SynchronizeEnabled = false;
    public InterpolateOptions InterpolateOption = InterpolateOptions.Disabled;
    public float InterpolateMoveTowardsSpeed = 1;
    public float InterpolateLerpSpeed;

    public enum InterpolateOptions
    {
        Disabled,
        MoveTowards,
        Lerp,
    }
}
