using UnityEngine;

/// <summary>
/// A particle system that stops emitting when its active phase ends and is removed once its last
/// particles have lived out their lifetime.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Particle System")]
public class ParticleSystemALRITRA : TechEffectALRITRA
{
	protected ParticleSystem thisParticleSystem;

	float stopTime;

	protected override void Awake()
	{
		thisParticleSystem = GetComponent<ParticleSystem>();
		base.Awake();
	}

	public override void OnDeactivate()
	{
		thisParticleSystem.enableEmission = false;
		stopTime = Time.time;
	}

	public override void OnPostroll()
	{
		if (Time.time >= stopTime + thisParticleSystem.startLifetime)
		{
			Destroy(gameObject);
		}
	}
}
