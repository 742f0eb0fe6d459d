using UnityEngine;

/// <summary>
/// A projector decal (zodiac) shown for the active phase, turned by startAngle about the vertical
/// when it activates, its tint fading with the timing.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Zodiac Projector")]
public class ZodiacProjectorALRITRA : TechEffectALRITRA
{
	public float startAngle;

	protected Projector projector;
	protected ColorFaderALRITRA colorFader;

	protected override void Awake()
	{
		projector = GetComponent<Projector>();
		projector.enabled = false;
		// A copy of its own, so that fading leaves the shared material alone.
		projector.material = Instantiate(projector.material);
		colorFader = new ColorFaderALRITRA(projector.material);
		base.Awake();
	}

	public override void OnActivate()
	{
		transform.rotation = Quaternion.AngleAxis(startAngle, Vector3.up) * transform.rotation;
		projector.enabled = true;
	}

	public override void OnUpdate()
	{
		if (timing.fadeChanged)
		{
			colorFader.FadeColor(timing.fadeLevel);
		}
	}

	public override void OnDeactivate()
	{
		projector.enabled = false;
	}
}
