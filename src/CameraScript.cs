/*
 * Each LateUpdate, eases the camera toward the target plus a per-axis offset, then turns it to
 * face the target. Both methods are virtual, so subclasses such as FireBallHeroe replace them.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{

    public Transform target;
    Vector3 targetPosition;
    public float distanceX = 0;
    public float distanceY = 0;
    public float distanceZ = 0;
    public float damping = 2.0f;
    float distance = 0;
    float lastDistance = 0;
    // Use this for initialization
    public virtual void Start()
    {


    }

    // Update is called once per frame
    public virtual void LateUpdate()
    {

        
        transform.position = new Vector3(Mathf.Lerp(transform.position.x, target.position.x + distanceX, damping * Time.deltaTime),
                                         Mathf.Lerp(transform.position.y, target.position.y + distanceY, damping * Time.deltaTime),
                                         Mathf.Lerp(transform.position.z, target.position.z + distanceZ, damping * Time.deltaTime));
        // Aiming after moving makes the camera face the target from this frame's new position.
        transform.LookAt(target);

    }
}
