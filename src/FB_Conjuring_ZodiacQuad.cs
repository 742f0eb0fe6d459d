using UnityEngine;


//
// EFFECT GROUP: Flame Broil Conjuring ZodiacQuad
//
[AddComponentMenu("")]
public class FB_Conjuring_ZodiacQuad : ZodiacQuadALRITRA
{
	//
	// INSPECTOR FIELDS: public, visible in inspector

	public float orthographicSize = 1.0f;


	//
	// UTILITY FIELDS

	protected FB_Conjuring owner = null;


	//
	// BASE OVERRIDES

	public override void OnAwake()
	{
		// Get shared data from nearest ancestor
		owner = transform.parent.GetComponent<FB_Conjuring>();
	}
	
	/// <summary>
	/// The quad launches only if planarZodiacs was set on the parent.
	/// </summary>
	protected override bool PreLaunchCheck()
	{
		return	owner != null &&
				owner.planarZodiacs &&
				base.PreLaunchCheck();
	}


	// Override live angle for camera facing planar zodiacs while flicking projectors offscreen on the fly.
	void OnWillRenderObject()
	{
		// Re-align zodiac heading with ground heading.

		Vector3 flatForward = transform.parent.forward;

		// If the parent faces straight up or down, the flattened forward is zero and the heading
		// does not change.
		flatForward.y		= 0;
		transform.forward	= flatForward.normalized;


		// Re-align zodiac with ground normal.

		// Measure normal offset
		float	normalAngle = Vector3.Angle(transform.up, owner.groundNormal);

		// Get the relative axis of rotation
		Vector3	normalAxis 	= Vector3.Cross(transform.up, owner.groundNormal);

		// Apply rotation
		transform.RotateAround(transform.position, normalAxis, normalAngle);


		// Spin offset

		transform.rotation *= Quaternion.Euler(new Vector3(0, this.liveAngle, 0));
	}

	protected override void InitParameters()
	{
		// The scale is twice the size, to match a projector's orthographic half-extent. A size of
		// 1 gives a 2-unit quad.
		transform.localScale	= Vector3.one * 2 * orthographicSize;

		// Associate this object with the ground.

		grounding.groundNormal		= owner.groundNormal;
		grounding.groundPosition	= owner.transform.position;
	}
}
