/*
 * Bolt mesh under a LightningStrike that requires duration timing and copies the parent's
 * duration. It spins about its up axis at a rate drawn from rotationRateRange with a random sign.
 * Through a flicker time series like the tendrils' own, it drives the material's _TintColor alpha:
 * alpha rises after each flicker time and then falls.
 */
using UnityEngine;

[AddComponentMenu("")]
public class LST_Bolt_Plane : MeshALRITRA
{
    protected LightningStrike   owner;

    private float[] lightning_flickers;
    private int   flicker_i;
    /// <summary>
    /// Mirrors the series length so the while loop below can bound flicker_i.
    /// </summary>
    private uint  nflickers = 1;

    private float rotationRate;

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
			owner = transform.parent.GetComponent<LightningStrike>();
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

		rotationRate = Random.Range(owner.rotationRateRange.x, owner.rotationRateRange.y);
		
		if (Random.value > 0.5f) 
		{
			rotationRate = -rotationRate;
		}

        if (owner.flickerCount > 0)
		{
			float dt = owner.duration / owner.flickerCount;

			lightning_flickers = new float[owner.flickerCount];
			nflickers = (uint) owner.flickerCount;
			float  ft = 0.0f;


			//  Instantiate flicker time series
			for (int i = 0; i < owner.flickerCount; i++)
			{
				lightning_flickers[i] = ft + (Random.value*dt);

				ft += dt;
			}
		}

		flicker_i = 0;
    }

	public override void OnUpdate()
    {
        base.OnUpdate();
        
        transform.Rotate(0.0f, Time.deltaTime * rotationRate, 0.0f);

		// With no series, or once every flicker is used, alpha is no longer written and keeps its
		// last value.
		if (lightning_flickers == null  ||  flicker_i >= lightning_flickers.Length)
			return;

		// Stays 0 when no flicker time has been reached yet.
		float  cfade = 0.0f;

        float  t1 = 0.15f * owner.duration;

		// Skips flickers whose window, one full duration long, has passed, then fades by the first
		// flicker still inside its window.
		while(flicker_i < nflickers  && timing.elapsedTime > lightning_flickers[flicker_i])
		{
			if(timing.elapsedTime > (lightning_flickers[flicker_i] + owner.duration))
			{
                flicker_i ++;
				continue;
			}

            float t = timing.elapsedTime - lightning_flickers[flicker_i];

			// With a duration of 1, t1 is 0.15: t 0.075 gives alpha 0.5, and t 0.5 gives 1 −
			// 0.5/0.85 ≈ 0.41.
			if (t < t1)
			{
                cfade = t / t1;
			}
			else
			{
				cfade = 1.0f - (t / (1.0f-t1));
			}

			break;
		}

		// Between flickers the bolt is dark.
		Material boltMaterial = GetComponent<Renderer>().material;
		Color boltColor = boltMaterial.GetColor("_TintColor");
		boltColor.a = cfade;
		boltMaterial.SetColor("_TintColor", boltColor);
	}
}
