/*
 * SetParameters copies each value of a RingOfFire.ROF_Parameters into the field of the same name,
 * so the group holds its own flat copy of the ring's settings.
 */
using UnityEngine;
using System;

/// <summary>
/// A Ring of Fire group: holds the ring's settings that its children read.
/// </summary>
[AddComponentMenu("")]
public class ROF_FireRingBase : EffectGroupALRITRA
{
	/// <summary>
	/// Unity does not serialize NonSerialized fields, so Instantiate does not carry them over: each
	/// copy starts from these initializers until SetParameters runs.
	/// </summary>
	[NonSerialized]
	public GameObject spellCaster;
	[NonSerialized]
	public float ringRadius;
	[NonSerialized]
	public float ringDuration;
	[NonSerialized]
	public ROF_FireCluster fireClusterPrefab;
	[NonSerialized]
	public NamedEffectALRITRA burnEffectPrefab;
	[NonSerialized]
	public bool projectorZodiacs = true;
	[NonSerialized]
	public bool planarZodiacs = true;
	[NonSerialized]
	public bool lights = true;
	[NonSerialized]
	public Vector3 groundNormal = Vector3.up;

	public virtual void SetParameters(RingOfFire.ROF_Parameters parameters)
	{
		spellCaster = parameters.spellCaster;
		ringRadius = parameters.ringRadius;
		ringDuration = parameters.ringDuration;
		fireClusterPrefab = parameters.fireClusterPrefab;
		burnEffectPrefab = parameters.burnEffectPrefab;
		projectorZodiacs = parameters.projectorZodiacs;
		planarZodiacs = parameters.planarZodiacs;
		lights = parameters.lights;
		groundNormal = parameters.groundNormal;
	}
}
