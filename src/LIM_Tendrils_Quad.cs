/*
 * Tendril mesh under a LightningImpact that requires duration timing and copies the parent's
 * duration before launch. At activation it builds one random flicker time per equal slice of that
 * duration. On each flicker it spins to a random angle about up, rescales uniformly within
 * flickerScaleRange and applies a random fade of up to 0.4.
 */
using UnityEngine;

[AddComponentMenu("")]
public class LIM_Tendrils_Quad : SimpleMeshALRITRA
{
	protected LightningImpact	owner;

    private float[] lightning_flickers;
	private int   flicker_i;

	public override void OnAwake() 
	{
		if (timing.timingType != TimingALRITRA.Type.DURATION)
		{
			Destroy(gameObject);
			return;
		}

		base.OnAwake();
		
		if (transform.parent)
		{
			owner = transform.parent.GetComponent<LightningImpact>();
		}
	}
	
	protected override  bool  PreLaunchCheck() 
	{
		if (owner != null)
		{
			((DurationTimingALRITRA) timing).duration = owner.duration;
		}

		return  owner != null  &&  base.PreLaunchCheck();
	}

    public override void OnActivate() 
    {
        base.OnActivate();

        if (owner.flickerCount > 0)
		{
			float dt = owner.duration / owner.flickerCount;

			lightning_flickers = new float[owner.flickerCount];
			float  ft = 0.0f;

			//  Instantiate flicker time series
			for (int i = 0; i < owner.flickerCount; i++)
			{
				// With a duration of 1 and flickerCount 4, dt is 0.25 and flicker i falls in
				// [0.25i, 0.25i + 0.25), so the series rises.
				lightning_flickers[i] = ft + (Random.value*dt);

				ft += dt;
			}
		}

		flicker_i = 0;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

		// There is no series when flickerCount is 0 or less, and nothing changes after the last
		// flicker.
		if (lightning_flickers == null  ||  flicker_i >= lightning_flickers.Length)
			return;

		// Uses if rather than while, so a long frame fires at most one flicker and later ones
		// catch up on the following frames.
		if (timing.elapsedTime > lightning_flickers[flicker_i])
		{
           float rot = Random.Range(0.0f, 360.0f);

           transform.Rotate(Vector3.up, rot);
           
			float scaler = Random.Range(owner.flickerScaleRange.x, owner.flickerScaleRange.y);

           transform.localScale = new Vector3(scaler, scaler, scaler);
			fadingMesh.ApplyFadeLevel(Random.Range(0.0f, 0.4f));
            flicker_i ++;
		}
    }
}
