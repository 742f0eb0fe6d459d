using UnityEngine;

/// <summary>
/// Provides a subtle, continuous rotation-effect for the angled-ring effect.
/// </summary>
[AddComponentMenu ("")]
public class SOTT_SpinWhoosh : MonoBehaviour {
    /// <summary>
    /// Angular velocity on the Y-Axis.
    /// </summary>
    public float degreesPerSecond = 30f;

    /// <summary>
    /// The time at which the rotation started.
    /// </summary>
    private float startTime;

    /// <summary>
    /// Sets StartTime to current time.
    /// </summary>
    private void Start() {
        // The angle is measured from this moment, so each instance starts at zero.
        startTime = Time.time;
    }

    /// <summary>
    /// Continues to rotate this module on its Y-Axis.
    /// </summary>
    private void Update() {
        Vector3 eulers = transform.localEulerAngles;
        // The angle comes from total elapsed time, not from summed frame steps, so it does not
        // drift. Repeat keeps it in [0, 360): at 30 degrees per second, 13 s gives 390, which
        // wraps to 30.
        eulers.y = Mathf.Repeat ((Time.time - startTime) * degreesPerSecond, 360f);
        // Only Y is replaced; the X and Z tilt of the ring stay as authored.
        transform.localEulerAngles = eulers;
    }
}
