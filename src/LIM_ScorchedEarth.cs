/*
 * Projector zodiac under a LightningImpact that launches only when the parent's scorchedEarth flag
 * is set, and is sized once at activation, so a strikeScale.x of 2 gives 1.5.
 */
using UnityEngine;

[AddComponentMenu("")]
public class LIM_ScorchedEarth : ZodiacProjectorALRITRA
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
		return  owner != null  &&  owner.scorchedEarth  &&  base.PreLaunchCheck();
	}

    public override void OnActivate()
    {
        base.OnActivate();

        projector.orthographicSize = owner.strikeScale.x * 0.75f;
    }
}
