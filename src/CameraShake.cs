/*
 * Jitters the object randomly for half a second, scaled by a strength value. It then eases it
 * toward a fixed local rest position for one second and snaps it there. Calling OnCameraShake
 * again restarts the whole sequence.
 */
using UnityEngine;
using System.Collections;
using PRINOFEN;

public class CameraShake : Singleton<CameraShake> {
   
    private float shakeValue = 0;
    private Vector3 defaultCameraTargetPos = new Vector3(0f, 0.9f, 0f);

    public void OnCameraShake(float shakeVal)
    {
        // A strength of zero is treated as 1, so passing 0 still produces a shake.
        if (shakeVal == 0)
            shakeVal = 1;
        shakeValue = shakeVal;
        StopCoroutine("ShakeCameraTimer");
        StartCoroutine("ShakeCameraTimer");
    }
    IEnumerator ShakeCameraTimer()
    {
        StopCoroutine("ShakeCameraFunc");
        StartCoroutine("ShakeCameraFunc");
        yield return new WaitForSeconds(0.5f);
        // Both inner coroutines loop forever, so the timer has to stop each one by name.
        StopCoroutine("ShakeCameraFunc");
        StopCoroutine("BringCameraBackToDefaultPos");
        StartCoroutine("BringCameraBackToDefaultPos");
        yield return new WaitForSeconds(1f);
        StopCoroutine("BringCameraBackToDefaultPos");
        transform.localPosition = defaultCameraTargetPos;
    }
    IEnumerator BringCameraBackToDefaultPos()
    {
        while (true)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, defaultCameraTargetPos, Time.deltaTime * 5);
            yield return null;
        }
    }
    IEnumerator ShakeCameraFunc()
    {
        while (true)
        {
            transform.position += Random.insideUnitSphere * Time.deltaTime * 4 * shakeValue ;
            yield return null;
        }

    }

}
