/*
 * Barrage that gives each spawned debris unit a random yaw, a lift, a power, a scale and a
 * direction pointing from a random apex above the barrage toward the unit, and parents the unit
 * under itself.
 */
using UnityEngine;
[AddComponentMenu("")]
public class SSB_BallisticDebrisBarrage : BarrageALRITRA
{
	public RandomFloatInterval apexRange;

	public RandomFloatInterval powerRange;

	public RandomFloatInterval scaleRange;

	public float verticalOffset = 1f;

	private Vector3 ComputeForceVector(Vector3 origin, Vector3 spawnLocation)
	{
		// The apex is above the origin by a random height plus 1. With origin (0,0,0), a random
		// value of 2 and the unit at (1,1,0), the direction is (1,-2,0). The vector is left
		// unnormalized, so its length grows with distance.
		Vector3 apex = origin;
		apex.y += Random.Range(apexRange.min, apexRange.max);
		apex.y += 1f;
		return spawnLocation - apex;
	}

	protected override void InitParameters(EffectGroupALRITRA effectInstance)
	{
		SSB_BallisticDebrisUnit unit = effectInstance as SSB_BallisticDebrisUnit;
		if (unit != null)
		{
			unit.transform.Rotate(Vector3.up, Random.value * 360f);
			// The lift is applied before the direction is computed, so it changes the direction's
			// vertical part.
			unit.transform.position += Vector3.up * verticalOffset;
			unit.power = Random.Range(powerRange.min, powerRange.max);
			unit.direction = ComputeForceVector(transform.position, unit.transform.position);
			unit.scale = Random.Range(scaleRange.min, scaleRange.max);
			unit.transform.parent = transform;
		}
	}
}
