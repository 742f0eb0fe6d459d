/*
 * Holds per-instance zodiac flags and a ground normal, copied by SetParameters from
 * FlameBroil.FB_Parameters; the conjuring zodiac children read them to decide whether to launch
 * and how to align.
 */
using UnityEngine;
using System;


//
// EFFECT GROUP: Flame Broil Conjuring
//
[AddComponentMenu("")]
public class FB_Conjuring : EffectGroupALRITRA
{
	//
	// RUNTIME PARAMETER FIELDS

	[NonSerialized]
	public bool projectorZodiacs = false;

	[NonSerialized]
	public bool planarZodiacs = false;

	[NonSerialized]
	public Vector3 groundNormal	= Vector3.up;


	//
	// PUBLIC INTERFACE

	public virtual void SetParameters(FlameBroil.FB_Parameters parameters)
	{
		projectorZodiacs	= parameters.projectorZodiacs;
		planarZodiacs		= parameters.planarZodiacs;
		groundNormal		= parameters.groundNormal;
	}
}
