/*
 * One-shot particle system under a LightningImpact that passes each launch check with chance
 * sparkProbability; Random.value never exceeds 1, so a probability of 1 always launches.
 */
using UnityEngine;

[AddComponentMenu("")]
public class LIM_Sparks : ParticleSystemOneShotALRITRA
{
    protected LightningImpact   owner;

	public override void OnAwake() 
	{
		base.OnAwake();

		if (transform.parent)
		{
			owner = transform.parent.GetComponent<LightningImpact>();
		}
	}
	
	protected override  bool  PreLaunchCheck() 
	{
		return  owner != null  &&  base.PreLaunchCheck()  &&  Random.value <= owner.sparkProbability;
	}
}
