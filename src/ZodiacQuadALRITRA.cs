using UnityEngine;

/// <summary>
/// A flat quad decal (planar zodiac) laid on the ground at grounding, its up axis along the ground
/// normal, turned by liveAngle, shown for the active phase with its tint fading with the timing.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Zodiac Quad")]
public class ZodiacQuadALRITRA : TechEffectALRITRA
{
	public struct Grounding
	{
		public Vector3 groundNormal;
		public Vector3 groundPosition;
	}

	public float startAngle;

	protected float liveAngle;
	protected Grounding grounding;
	protected ColorFaderALRITRA colorFader;

	Renderer quad;

	protected override void Awake()
	{
		quad = GetComponent<Renderer>();
		quad.enabled = false;
		colorFader = new ColorFaderALRITRA(quad.material);
		grounding.groundNormal = Vector3.up;
		grounding.groundPosition = transform.position;
		base.Awake();
	}

	public override void OnActivate()
	{
		liveAngle = startAngle;
		LayOnGround();
		quad.enabled = true;
	}

	public override void OnUpdate()
	{
		if (timing.fadeChanged)
		{
			colorFader.FadeColor(timing.fadeLevel);
		}
		LayOnGround();
	}

	public override void OnDeactivate()
	{
		quad.enabled = false;
	}

	void LayOnGround()
	{
		transform.position = grounding.groundPosition;
		transform.rotation = Quaternion.FromToRotation(Vector3.up, grounding.groundNormal) * Quaternion.Euler(0f, liveAngle, 0f);
	}
}
