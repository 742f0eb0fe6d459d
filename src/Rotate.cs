/*
 * Spins its object about the world up axis at rotateSpeed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    public int rotateSpeed = 40;
	void Start () 
    {
	}

    void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed, Space.World);
    }
}
