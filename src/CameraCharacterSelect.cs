/*
 * Each LateUpdate, eases the object toward the target's position plus a fixed per-axis offset, so
 * it trails the target rather than snapping to it. The target must be assigned, since it is read
 * every frame.
 */
using UnityEngine;

public class CameraCharacterSelect : MonoBehaviour {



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


		// With damping 2 at 60 fps, each axis closes about 3.3% of the remaining gap per frame.
		currentX = Mathf.Lerp (currentX, x, damping * Time.deltaTime);
		currentY = Mathf.Lerp (currentY, y, damping * Time.deltaTime);
		currentZ = Mathf.Lerp (currentZ, z, damping * Time.deltaTime);


		transform.position = new Vector3(currentX, currentY, currentZ);
	
	}
}
