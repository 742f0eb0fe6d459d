/*
 * Particle trail for a debris unit that takes its start size from the unit's scale and is skipped
 * for units with a scale of zero or less. Emission starts disabled, and an optional coroutine
 * destroys the object 0.5 seconds after one system duration once it deactivates.
 */
using UnityEngine;
[AddComponentMenu("")]
public class SSB_DebrisTrail : ParticleSystemALRITRA
{
	public bool selfDestructFailsafe;

	protected SSB_BallisticDebrisUnit owner;

	public override void OnAwake()
	{
		base.OnAwake();
		owner = transform.parent.GetComponent<SSB_BallisticDebrisUnit>();
	}

	protected override bool PreLaunchCheck()
	{
		return owner != null && owner.scale > 0f && base.PreLaunchCheck();
	}

	protected override void InitParameters()
	{
		// Emission is turned off at launch, so the trail emits only if something enables it later.
		thisParticleSystem.enableEmission = false;
	}

	public override void OnStart()
	{
		base.OnStart();
		thisParticleSystem.startSize = owner.scale;
	}

	public override void OnDeactivate()
	{
		base.OnDeactivate();
		if (selfDestructFailsafe)
		{
			// The failsafe waits for one system duration plus 0.5 seconds. For example, a 2-second
			// system is destroyed 2.5 seconds after deactivation.
			StartCoroutine(SelfDestructFailsafe(thisParticleSystem.duration + 0.5f));
		}
	}

	private System.Collections.IEnumerator SelfDestructFailsafe(float delay)
	{
		yield return new WaitForSeconds(delay);
		Object.Destroy(gameObject);
	}
}
