/*
 * Each LateUpdate, eases the object toward the target plus a per-axis offset, damped by damping
 * times frame time. The target must be assigned, since it is read every frame.
 */
using UnityEngine;

public class CameraScriptMap : MonoBehaviour {



	public Transform target;

	private Vector3 targetPosition;

	float distance = 0;

	float lastDistance = 0;

	public float distanceX = 0;

	public float distanceY = 0;

	public float distanceZ = 0;

	public float damping = 2.0f;

    // Update is called once per frame
    void LateUpdate () {

		targetPosition = target.position;

		float currentX = transform.position.x;
		float currentY = transform.position.y;
		float currentZ = transform.position.z;

		float x = targetPosition.x + distanceX;
		float y = targetPosition.y + distanceY;
		float z = targetPosition.z + distanceZ;


		currentX = Mathf.Lerp (currentX, x, damping * Time.deltaTime);
		currentY = Mathf.Lerp (currentY, y, damping * Time.deltaTime);
		currentZ = Mathf.Lerp (currentZ, z, damping * Time.deltaTime);


		// Both the target and the current values are world coordinates but are written to
		// localPosition, so the placement matches world space only when the parent has no offset,
		// rotation or scale.
		transform.localPosition = new Vector3(currentX, currentY, currentZ);
	
	}
}
