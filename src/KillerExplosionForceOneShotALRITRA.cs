using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An explosion force that kills: characters within radius that have a ragdoll implant swap to
/// their ragdoll, whose bodies take the push.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Killer Explosion Force One-Shot")]
public class KillerExplosionForceOneShotALRITRA : ExplosionForceOneShotALRITRA
{
	public override void OnActivate()
	{
		HashSet<RagdollImplantALRITRA> killed = new HashSet<RagdollImplantALRITRA>();
		foreach (Collider hit in Physics.OverlapSphere(transform.position, radius, ALRITRACore.GetCharacterLayerMask()))
		{
			RagdollImplantALRITRA victim = hit.GetComponent<RagdollImplantALRITRA>();
			if (victim == null || IsExcluded(hit.gameObject) || !killed.Add(victim))
			{
				continue;
			}
			Transform corpse = victim.SwapToRagdollAndDie();
			if (corpse != null)
			{
				foreach (Rigidbody body in corpse.GetComponentsInChildren<Rigidbody>())
				{
					body.AddExplosionForce(power * scaleForce, transform.position, radius, upwardsForce, ForceMode.Impulse);
				}
			}
		}
		base.OnActivate();
	}
}
