/*
 * Spins the object about its local Y axis, with the angle computed from time since Start.
 */
using UnityEngine;

[ AddComponentMenu( "" ) ]
public class ArchwaySpinner : MonoBehaviour
{
	private float startTime;
	
	public float degreesPerSecond = 30.0f;

	private void Start ()
	{
		startTime = Time.time;
	}
	
	private void Update ()
	{
		Vector3 euler = transform.localEulerAngles;
		
		// Using absolute elapsed time avoids drift; at 30 degrees per second, 13 seconds gives
		// 390, which wraps to 30.
		euler.y = Mathf.Repeat( (Time.time - startTime) * degreesPerSecond, 360 );
		
		transform.localEulerAngles = euler;
	}
}
