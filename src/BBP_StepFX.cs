using UnityEngine;
using System;


[AddComponentMenu("")]	// hiding from the Add Component menu --
						// users should not be adding this to anything directly.
public class BBP_StepFX : EffectGroupALRITRA
{
	// Quality settings.
	[NonSerialized]
	public bool planarZodiacs;

	public float stepScale = 1.0f;

	[NonSerialized]
	public bool projectorZodiacs = true;

	[NonSerialized]
	public bool sounds = true;


	// Ground orientation.
	internal bool rightFoot = true;

	internal float angle;

	internal Vector3 groundNormal = Vector3.up;

	internal Vector3 groundPosition = Vector3.zero;


	/// <summary>
	/// stepScale is multiplied, not replaced, so a second call compounds it: 1.0 with globalScale 2
	/// gives 2, then 4.
	/// </summary>
	public void SetParameters(BasicBootprints.BBP_Parameters parameters)
	{
		// Core parameters:
		this.stepScale *= parameters.globalScale;
		this.projectorZodiacs = parameters.projectorZodiacs;
		this.planarZodiacs = parameters.planarZodiacs;
		this.sounds = parameters.sounds;
		this.groundNormal = parameters.groundNormal;
		// The ground point keeps this object's X and Z and takes the sampled ground height as Y.
		this.groundPosition = this.transform.position;
		this.groundPosition.y = parameters.groundHeight;
		this.rightFoot = parameters.isRightFoot;
		this.angle = parameters.angle;
	}
}
