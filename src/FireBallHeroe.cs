/*
 * Makes a fireball trail the hero. It takes FighterManager's hero target if none is set and picks
 * a random offset once at Start. Each LateUpdate it eases toward and faces the target like
 * CameraScript, and it destroys itself after five seconds.
 */
using UnityEngine;
using System.Collections;

public class FireBallHeroe : CameraScript {



	// Use this for initialization
	public override void Start ()
    {
        if (target == null)
        {
            target = FighterManager.Instance.heroTarget;
        }
        distanceX = Random.Range(0.0f, 1f);
        // The vertical offset may fall as far as 2 below the target but only 1 above.
        distanceY = Random.Range(-2f, 1f);
        distanceZ = Random.Range(0.0f, 1f);

        StartCoroutine(DestroyFireBall());
	}

	// Update is called once per frame
	public override void LateUpdate ()
    {

        transform.position = new Vector3(Mathf.Lerp(transform.position.x, target.position.x + distanceX, damping * Time.deltaTime),
                                         Mathf.Lerp(transform.position.y, target.position.y + distanceY, damping * Time.deltaTime),
                                         Mathf.Lerp(transform.position.z, target.position.z + distanceZ, damping * Time.deltaTime));
        transform.LookAt(target);
	}

    IEnumerator DestroyFireBall()
    {
        yield return new WaitForSeconds(5);
        Destroy(gameObject);
    }
}
