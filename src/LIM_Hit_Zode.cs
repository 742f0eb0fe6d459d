/*
 * Projector zodiac under a LightningImpact parent; it destroys itself unless it uses duration
 * timing, takes the parent's duration at init, and resizes the projector every update so it
 * follows the strike curve.
 */
using UnityEngine;

[AddComponentMenu("")]
public class LIM_Hit_Zode : ZodiacProjectorALRITRA
{
    protected LightningImpact   owner;

    private DurationTimingALRITRA  liveTiming;
    private Projector zode_proj;

    public override void OnAwake() 
	{
		if (timing.timingType != TimingALRITRA.Type.DURATION)
		{
			Destroy(gameObject);
			return;
		}

		liveTiming = timing as DurationTimingALRITRA;

		base.OnAwake();

		if (transform.parent)
		{
			owner = transform.parent.GetComponent<LightningImpact>();
		}

        zode_proj = GetComponent(typeof(Projector)) as Projector;
	}
	
	protected override  bool  PreLaunchCheck() 
	{
		return  owner != null  &&  base.PreLaunchCheck();
	}

    public override void OnUpdate()
    {
        base.OnUpdate();

        if (zode_proj)
        {
            // For example, strikeScale.x 2 and runtimeScale 0.5 give a size of 2 × 0.5 × 1.5 =
            // 1.5.
            zode_proj.orthographicSize = owner.strikeScale.x * owner.runtimeScale * 1.5f;
        }
    }

	protected override void  InitParameters() 
	{
		if (owner != null)
		{
			liveTiming.duration = owner.duration;
		}
	}
}
