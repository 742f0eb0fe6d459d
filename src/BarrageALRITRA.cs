using UnityEngine;

/// <summary>
/// Launches a random number (minCount to maxCount) of an effect at random times of its active
/// phase, each at a random point within radius. A named effect gets the effect's source and
/// target; another group is made part of the effect. Subclasses set up each one in the
/// InitParameters overload for its kind. Removed once all its children are gone.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Barrage")]
public class BarrageALRITRA : TechEffectALRITRA
{
	public EffectGroupALRITRA effectPrefab;
	public int minCount = 1;
	public int maxCount = 1;
	public float radius;

	float[] launchTimes = new float[0];
	int launchedCount;

	public override void OnActivate()
	{
		float duration = ((DurationTimingALRITRA)timing).duration;
		launchTimes = new float[Random.Range(minCount, maxCount + 1)];
		for (int i = 0; i < launchTimes.Length; i++)
		{
			launchTimes[i] = Random.value * duration;
		}
		System.Array.Sort(launchTimes);
		launchedCount = 0;
	}

	public override void OnUpdate()
	{
		while (launchedCount < launchTimes.Length && launchTimes[launchedCount] <= timing.elapsedTime)
		{
			launchedCount++;
			LaunchOne();
		}
	}

	public override void OnPostroll()
	{
		if (transform.childCount == 0)
		{
			Destroy(gameObject);
		}
	}

	void LaunchOne()
	{
		Vector3 offset = Quaternion.Euler(0f, Random.Range(0f, 360f), 0f) * Vector3.forward * Random.Range(0f, radius);
		EffectGroupALRITRA instance = Instantiate(effectPrefab, transform.position + offset, Quaternion.identity);
		NamedEffectALRITRA namedEffect = instance as NamedEffectALRITRA;
		if (namedEffect != null)
		{
			if (effectRoot != null)
			{
				namedEffect.effectSource = effectRoot.GetEffectSource();
				namedEffect.effectTarget = effectRoot.GetEffectTarget();
			}
			InitParameters(namedEffect);
		}
		else
		{
			instance.InitEffectGroupInstance(effectRoot, null, false);
			InitParameters(instance);
		}
	}

	protected virtual void InitParameters(NamedEffectALRITRA effectInstance)
	{
	}

	protected virtual void InitParameters(EffectGroupALRITRA effectInstance)
	{
	}
}
