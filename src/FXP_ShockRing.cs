using UnityEngine;


//
// EFFECT GROUP: Fiery Explosion Shock Ring
//
[AddComponentMenu("")]
public class FXP_ShockRing : ZodiacProjectorALRITRA
{
	//
	// UTILITY FIELDS

	protected FieryExplosion owner = null;

	
	//
	// CONSTANTS

	private const float ORTHO_SIZE_BIAS = 24f;


	//
	// BASE OVERRIDES

	public override void OnAwake()
	{
		base.OnAwake();

		// Get shared data from nearest ancestor
		owner = transform.parent.GetComponent<FieryExplosion>();
	}
	
	/// <summary>
	/// The projector ring needs an active Terrain because InitParameters places it on the terrain
	/// height.
	/// </summary>
	protected override bool PreLaunchCheck()
	{
		return	Terrain.activeTerrain != null &&
				owner != null &&
				owner.explosionParameters.enableShockRing &&
				owner.explosionParameters.projectorZodiacs &&
				base.PreLaunchCheck();
	}

	public override void OnUpdate()
	{
		// Update fading fields that are either disabled or slow.

		if (timing.fadeChanged && this.colorFader != null)
			colorFader.FadeColor(timing.fadeLevel);

		// The ring grows linearly with time. At 0.5 s the orthographic size is 1 + 24 * 0.5 = 13.
		projector.orthographicSize = 1 + ORTHO_SIZE_BIAS * timing.elapsedTime;
	}

	protected override void InitParameters()
	{
		// Adjust destination point to match ground height.

		float groundHit = 0;

		if (ALRITRACore.SampleTerrain(this.transform.position, out groundHit))
		{
			Vector3 targetPos		= this.transform.position;
			// SampleTerrain gives a height relative to the terrain origin, so the terrain's world
			// y is added. Where the terrain has no sample, the position is kept.
			targetPos.y				= Terrain.activeTerrain.transform.position.y + groundHit;
			this.transform.position	= targetPos;
		}
	}
}
