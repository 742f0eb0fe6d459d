using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One push away from this point, given once to everything forceable within radius: through its
/// forceable-object implant when it has one (which hands the character to physics), else to its
/// rigidbody.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Explosion Force One-Shot")]
public class ExplosionForceOneShotALRITRA : TechEffectOneShotALRITRA
{
	public float radius = 5f;
	public float power = 10f;
	public float upwardsForce = 1f;

	// multiplies power
	[System.NonSerialized]
	public float scaleForce = 1f;

	// left alone, with everything below it
	[System.NonSerialized]
	public GameObject excludedObject;

	public override void OnActivate()
	{
		HashSet<GameObject> pushed = new HashSet<GameObject>();
		foreach (Collider hit in Physics.OverlapSphere(transform.position, radius, ALRITRACore.GetForceableLayerMask()))
		{
			// once per object, however many colliders it has
			if (IsExcluded(hit.gameObject) || !pushed.Add(hit.gameObject))
			{
				continue;
			}
			ForceableObjectImplantBaseALRITRA forceable = hit.GetComponent<ForceableObjectImplantBaseALRITRA>();
			Rigidbody body = hit.GetComponent<Rigidbody>();
			if (forceable != null)
			{
				forceable.AddExplosionForce(power * scaleForce, transform.position, radius, upwardsForce, ForceMode.Impulse);
			}
			else if (body != null)
			{
				body.AddExplosionForce(power * scaleForce, transform.position, radius, upwardsForce, ForceMode.Impulse);
			}
		}
	}

	protected bool IsExcluded(GameObject candidate)
	{
		return excludedObject != null && candidate.transform.IsChildOf(excludedObject.transform);
	}
}
