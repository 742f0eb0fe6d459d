/*
 * Flat zodiac quad that gates on the parent ring's planarZodiacs flag and lies on the ring's
 * ground plane. Before each render it takes the parent's horizontal heading, tilts to the ground
 * normal and then applies its startAngle yaw.
 */
using UnityEngine;
[AddComponentMenu("")]
public class ROF_FireRing_ZodiacQuadBase : ZodiacQuadALRITRA
{
	protected ROF_FireRing owner;

	public float orthographicSize = 1f;

	public override void OnAwake()
	{
		owner = transform.parent.GetComponent<ROF_FireRing>();
	}

	protected override bool PreLaunchCheck()
	{
		return owner != null && owner.planarZodiacs && base.PreLaunchCheck();
	}

	private void OnWillRenderObject()
	{
		Vector3 heading = transform.parent.forward;
		heading.y = 0f;
		// The heading is flattened first so that the tilt below starts from an upright
		// orientation.
		transform.forward = heading.normalized;
		float tilt = Vector3.Angle(transform.up, owner.groundNormal);
		Vector3 axis = Vector3.Cross(transform.up, owner.groundNormal);
		// Rotates by the angle between the quad's up and the ground normal about their cross
		// product, which makes up match the normal.
		transform.RotateAround(transform.position, axis, tilt);
		transform.rotation *= Quaternion.Euler(new Vector3(0f, startAngle, 0f));
	}

	protected override void InitParameters()
	{
		// Scale is twice orthographicSize, as in a half-height projector size, so 1 gives a 2-unit
		// quad.
		transform.localScale = Vector3.one * 2f * orthographicSize;
		grounding.groundNormal = owner.groundNormal;
		grounding.groundPosition = owner.transform.position;
	}
}
