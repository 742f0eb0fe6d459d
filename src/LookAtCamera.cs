/*
 * Faces the main camera once, at Start; later camera moves aren't followed.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {


	void Start () {
        transform.LookAt(Camera.main.transform);
    }
}
