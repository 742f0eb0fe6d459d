/*
 * Abstract base for missile movement components. It holds serialized launch and fizzle settings,
 * defines parameter structs for fizzle and impact data, and resolves its MissileEffectALRITRA in
 * Awake.
 */
using UnityEngine;
using System;

public abstract class MissileDriveALRITRA : MonoBehaviour
{
    [Serializable]
    public class FizzleConditions {
        public float maxDistance;
        public float maxDuration;
        public bool onLostTarget;
    }
    public struct OnFizzleParams {
        public Vector3 fizzlePosition;
        public Quaternion fizzleRotation;
    }
    public struct OnImpactParams {
        public GameObject impactedObject;
        public Vector3 impactPosition;
        public Quaternion impactRotation;
        public Vector3 impactVector;
    }
    public float launchSpeed;
    public float launchDelay;
    public bool waitForLaunchMessage;
    public MissileEffectALRITRA missileEffect;
    public FizzleConditions fizzleConditions;
    
    /// <summary>
    /// Falls back to a MissileEffectALRITRA on the same object when none is assigned in the inspector.
    /// </summary>
    protected virtual void Awake() {
        // Overrides of Awake must call base.Awake to keep this lookup.
        if (missileEffect == null) {
            missileEffect = GetComponent<MissileEffectALRITRA>();
        }
    }
    protected virtual void Start() {
    }

    protected static void LogVerbose(string message) {
        ALRITRACore.LogVerbose(message);
    }
}
