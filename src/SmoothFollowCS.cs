using UnityEngine;
using System.Collections;

/// <summary>
/// Follow camera driven by a coroutine that starts only after timeBeforeStart seconds.
/// </summary>
public class SmoothFollowCS : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height;
    public int timeBeforeStart = 5;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;



    void Start()
    {
        StopCoroutine("LateUpdateCamera");
        StartCoroutine("LateUpdateCamera");
    }

    IEnumerator LateUpdateCamera()
    {

        // Without a target the current scene is reloaded.
        if (!target)
        {
            Application.LoadLevel(Application.loadedLevel);
        }

        yield return new WaitForSeconds(timeBeforeStart);

        // Follows only while the target exists; when it is destroyed the coroutine starts over.
        while (target)
        {

            // Yielding first places each update after the frame's Update calls.
            yield return null;

            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Puts the camera distance units behind the target along the damped yaw, e.g. yaw 0
            // gives a point at -Z.
            transform.position -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            // Always look at the target
            transform.LookAt(target);
        }
        // A restart waits timeBeforeStart seconds again, and reloads the scene if the target is
        // still missing.
        StopCoroutine("LateUpdateCamera");
        StartCoroutine("LateUpdateCamera");
    }


}
