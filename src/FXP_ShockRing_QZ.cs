using UnityEngine;


//
// EFFECT GROUP: Fiery Explosion Shock Ring
//
[AddComponentMenu("")]
public class FXP_ShockRing_QZ : ZodiacQuadALRITRA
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
		// Get shared data from nearest ancestor
		owner = transform.parent.GetComponent<FieryExplosion>();
	}
	
	/// <summary>
	/// This is the planar counterpart of FXP_ShockRing and does not require terrain.
	/// </summary>
	protected override bool PreLaunchCheck()
	{
		return	owner != null &&
				owner.explosionParameters.enableShockRing &&
				owner.explosionParameters.planarZodiacs &&
				base.PreLaunchCheck();
	}

	public override void OnUpdate()
	{
		// Update fading fields that are either disabled or slow.

		if (timing.fadeChanged && this.colorFader != null)
			colorFader.FadeColor(timing.fadeLevel);

		// The quad scale is twice the projector's orthographic size, so it covers the same
		// diameter. At 0.5 s it is 2 * 13 = 26.
		transform.localScale = Vector3.one * 2 * (1 + ORTHO_SIZE_BIAS * timing.elapsedTime);
	}

	protected override void InitParameters()
	{
		const float GROUND_OFFSET	= 0.10f;
		const float QUAD_OFFSET		= 0.00f;
		const float DOME_RADIUS_H	= 0.50f;
		const float DOME_RANGE		= 2.00f;

		// Save ground parameters
		LayerMask gMask = ALRITRACore.GetWalkableLayerMask();
		float gHit;
		Vector3	gNormal;

		// The return value is ignored. If no ground is found, gHit and gNormal keep whatever the
		// call leaves in them, and the quad still moves to that height.
		ALRITRACore.SampleGroundInRange(this.transform.position, gMask, DOME_RADIUS_H, DOME_RANGE, out gHit, out gNormal);

		Vector3 offsetPos	= transform.position;
		// gHit is used as an absolute world height, and the quad floats 0.10 above it to sit on
		// the ground.
		offsetPos.y			= gHit + GROUND_OFFSET + QUAD_OFFSET;

		grounding.groundNormal		= gNormal;
		grounding.groundPosition	= offsetPos;

		this.transform.position = offsetPos;
	}
}
