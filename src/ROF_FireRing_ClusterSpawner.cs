/*
 * Spawns fourteen ROF_SwirlMotor instances around the fire ring when activated and copies the
 * parent ROF_FireRing's radius, duration, zodiac and light flags and cluster prefab into each one.
 * The spawner stays alive as the motors' parent, destroys itself at postroll once they are gone,
 * and forwards interrupts to every motor before destroying itself.
 */
using UnityEngine;
[AddComponentMenu("")]
public class ROF_FireRing_ClusterSpawner : TechEffectALRITRA
{
	public ROF_SwirlMotor flameMotorPrefab;

	protected ROF_FireRing owner;

	public bool hideFireClusters = true;

	public override void OnAwake()
	{
		base.OnAwake();
		owner = transform.parent.GetComponent<ROF_FireRing>();
	}

	/// <summary>
	/// Sized to match the loop count in OnActivate.
	/// </summary>
	private ROF_SwirlMotor[] motors = new ROF_SwirlMotor[14];

	public override void OnActivate()
	{
		float angle = 0f;
		for (int i = 0; i < 14; i++)
		{
			motors[i] = MonoBehaviour.Instantiate(flameMotorPrefab, transform.position, Quaternion.identity);
			motors[i].InitEffectGroupInstance(effectRoot, "FireClusterMotor " + i, hideFireClusters);
			motors[i].groupIndex = i;
			motors[i].ringRadius = owner.ringRadius;
			motors[i].ringDuration = owner.ringDuration;
			motors[i].angleOffset = angle;
			motors[i].projectorZodiacs = owner.projectorZodiacs;
			motors[i].planarZodiacs = owner.planarZodiacs;
			motors[i].lights = owner.lights;
			motors[i].fireClusterPrefab = owner.fireClusterPrefab;
			// 360 / 14 = 25.714285, so the fourteen motors start evenly spaced in yaw: 0, 25.7,
			// 51.4 and so on.
			angle += 25.714285f;
			motors[i].transform.parent = transform;
			motors[i].hideFireClusters = hideFireClusters;
		}
	}

	public override void OnPostroll()
	{
		// Motors are parented here, so a nonzero child count means some motors are still running.
		if (transform.childCount == 0)
		{
			Object.Destroy(gameObject);
		}
	}

	public override void OnInterruptEffect()
	{
		foreach (ROF_SwirlMotor motor in motors)
		{
			if (motor != null)
			{
				motor.BroadcastMessage("OnInterruptEffect");
			}
		}
		Object.Destroy(gameObject);
	}
}
