/*
 * Serializable rotation-sync settings: an on/off flag, an interpolation mode, and a speed for each
 * mode, scaled by frame time when applied.
 */
using System;
using UnityEngine;

[Serializable]
public class PhotonTransformViewRotationModel
{
    public bool SynchronizeEnabled = false;
    public InterpolateOptions InterpolateOption = InterpolateOptions.RotateTowards;
    public float InterpolateRotateTowardsSpeed = 180;
    public float InterpolateLerpSpeed = 5;

    public enum InterpolateOptions
    {
        Disabled,
        RotateTowards,
        Lerp,
    }
}
