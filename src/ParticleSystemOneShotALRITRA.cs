using UnityEngine;

/// <summary>
/// A particle burst fired once; removed once its particles have lived out their lifetime.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Particle System One-Shot")]
public class ParticleSystemOneShotALRITRA : TechEffectOneShotALRITRA
{
	protected ParticleSystem thisParticleSystem;

	float fireTime;

	protected override void Awake()
	{
		thisParticleSystem = GetComponent<ParticleSystem>();
		base.Awake();
	}

	public override void OnActivate()
	{
		fireTime = Time.time;
	}

	public override void OnPostroll()
	{
		if (Time.time >= fireTime + thisParticleSystem.startLifetime)
		{
			Destroy(gameObject);
		}
	}
}
