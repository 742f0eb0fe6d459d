/*
 * Shakes the camera this is attached to, for one render only. OnPreRender saves the pose and then
 * offsets rotation and position by Perlin noise, scaled by amplitude and the per-axis biases.
 * OnPostRender restores the pose and zeroes amplitude and shakeCount, so a shake lasts only while
 * callers keep setting amplitude every frame.
 */
using UnityEngine;

[AddComponentMenu("ReadyMade FX/Implants/Perlin Camera Shake Implant")]
public class PerlinCameraShakeImplantALRITRA : MonoBehaviour
{
    public float     amplitude;
    public float     frequencyBias = 20f;
    public Vector3   offsetBias = Vector3.one * 0.05f;
    public Vector3   angleBias = Vector3.one * 2f;

    [System.NonSerialized]
    public int       shakeCount;

    bool             didShake;
    Vector3          savePosition;
    Quaternion       saveRotation;
    Perlin           noise = new Perlin();

    void OnPreRender()
    {
        // With zero amplitude, nothing is saved or changed, and didShake stays false.
        if (amplitude == 0f) {
            return;
        }

        float  drumroll, roulette, wagon, seesaw, ferriswheel, tilt;
        // Each channel samples noise at a differently shifted time, so the six values vary
        // separately. The angle values are in degrees for Quaternion.Euler.
        drumroll     = amplitude * angleBias.x   * noise.Noise(frequencyBias * Time.time);
        roulette     = amplitude * angleBias.y   * noise.Noise(frequencyBias * (Time.time + 35f));
        wagon        = amplitude * angleBias.z   * noise.Noise(frequencyBias * (Time.time + 70f));
        seesaw       = amplitude * offsetBias.x  * noise.Noise(frequencyBias * Time.time + 105f);
        ferriswheel  = amplitude * offsetBias.y  * noise.Noise(frequencyBias * (Time.time + 140f));
        tilt         = amplitude * offsetBias.z  * noise.Noise(frequencyBias * (Time.time + 175f));

        saveRotation =  transform.rotation;
        savePosition =  transform.position;

        // Multiplying on the right applies the shake in the camera's local axes, while the offset
        // is added in world space.
        transform.rotation *= Quaternion.Euler(drumroll, roulette, wagon);
        transform.position += new Vector3(seesaw, ferriswheel, tilt);

        didShake = true;
    }

    void OnPostRender()
    {
        if (didShake) {
            transform.rotation = saveRotation;
            transform.position = savePosition;
            didShake = false;
        }
        // Both values are cleared even when no shake ran, so any caller must set them again before
        // the next render.
        amplitude = 0f;
        shakeCount = 0;
    }
}
