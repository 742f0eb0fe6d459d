using UnityEngine;
[AddComponentMenu("")]
public class SSB_BallisticDebrisBarrage : BarrageALRITRA
{
	public RandomFloatInterval apexRange;

	public RandomFloatInterval powerRange;

	public RandomFloatInterval scaleRange;

	public float verticalOffset = 1f;

	/// <summary>
	/// Direction points from a random apex above the origin (plus 1) down to the spawn point, so
	/// units further out fly outward and lower.
	/// </summary>
	private Vector3 ComputeForceVector(Vector3 origin, Vector3 spawnLocation)
	{
		Vector3 vector = origin;
		vector.y += Random.Range(apexRange.min, apexRange.max);
		vector.y += 1f;
		return spawnLocation - vector;
	}

	protected override void InitParameters(EffectGroupALRITRA effectInstance)
	{
		SSB_BallisticDebrisUnit sSB_BallisticDebrisUnit = effectInstance as SSB_BallisticDebrisUnit;
		if (sSB_BallisticDebrisUnit != null)
		{
			// A random heading gives each unit a different spread.
			sSB_BallisticDebrisUnit.transform.Rotate(Vector3.up, Random.value * 360f);
			sSB_BallisticDebrisUnit.transform.position += Vector3.up * verticalOffset;
			sSB_BallisticDebrisUnit.power = Random.Range(powerRange.min, powerRange.max);
			sSB_BallisticDebrisUnit.direction = ComputeForceVector(base.transform.position, sSB_BallisticDebrisUnit.transform.position);
			sSB_BallisticDebrisUnit.scale = Random.Range(scaleRange.min, scaleRange.max);
			// Parented after the direction is computed, so it uses the world positions.
			sSB_BallisticDebrisUnit.transform.parent = base.transform;
		}
	}
}
