using UnityEngine;
using System;

/// <summary>
/// One flame of the Ring of Fire, carried round the ring by a ROF_SwirlMotor, which sets these
/// fields after Instantiate and keeps groundNormal up to date. Removed once its leaves are done.
/// </summary>
[AddComponentMenu("")]
public class ROF_FireCluster : EffectGroupALRITRA
{
	[NonSerialized]
	public bool projectorZodiacs = true;
	[NonSerialized]
	public bool planarZodiacs;
	[NonSerialized]
	public bool lights = true;
	[NonSerialized]
	public float ringDuration = 10.6f;
	[NonSerialized]
	public Vector3 groundNormal = Vector3.up;

	/// <summary>
	/// Before the leaves launch: the kinds that the ring turns off are left out, and the rest burn
	/// for the ring's duration.
	/// </summary>
	protected override void Start()
	{
		foreach (Transform child in transform)
		{
			if ((!projectorZodiacs && child.GetComponent<ZodiacProjectorALRITRA>() != null)
				|| (!planarZodiacs && child.GetComponent<ZodiacQuadALRITRA>() != null)
				|| (!lights && child.GetComponent<LightALRITRA>() != null))
			{
				child.gameObject.SetActive(false);
				continue;
			}
			DurationTimingALRITRA timing = child.GetComponent<DurationTimingALRITRA>();
			if (timing != null && timing.duration != ringDuration)
			{
				timing.duration = ringDuration;
				timing.ScaleVisibilityCurve(ringDuration);
			}
		}
		base.Start();
	}
}
