/*
 * Each frame it yaws to face the main camera at its own height, then destroys itself once no child
 * effects remain active.
 */
using UnityEngine;
[AddComponentMenu("")]
public class SFR_Sele_AimNode : EffectNodeALRITRA
{
	private void LateUpdate()
	{
		if (Camera.main != null)
		{
			Vector3 position = Camera.main.transform.position;
			position.y = transform.position.y;
			transform.LookAt(position);
		}
		if (!HasActiveChildEffects())
		{
			Object.Destroy(gameObject);
		}
	}
}
