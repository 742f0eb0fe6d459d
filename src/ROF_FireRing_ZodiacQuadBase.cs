using UnityEngine;
[AddComponentMenu("")]
public class ROF_FireRing_ZodiacQuadBase : ZodiacQuadALRITRA
{
	protected ROF_FireRing owner;

	public float orthographicSize = 1f;

	public override void OnAwake()
	{
		// base.OnAwake is not called here, unlike the other ring children.
		owner = base.transform.parent.GetComponent<ROF_FireRing>();
	}

	protected override bool PreLaunchCheck()
	{
		return owner != null && owner.planarZodiacs && base.PreLaunchCheck();
	}

	private void OnWillRenderObject()
	{
		// Each frame before rendering, faces the quad along the parent's horizontal heading, then
		// tilts it so its up axis matches the ground normal, then applies the start spin.
		Vector3 heading = base.transform.parent.forward;
		heading.y = 0f;
		base.transform.forward = heading.normalized;
		float tilt = Vector3.Angle(base.transform.up, owner.groundNormal);
		Vector3 axis = Vector3.Cross(base.transform.up, owner.groundNormal);
		base.transform.RotateAround(base.transform.position, axis, tilt);
		base.transform.rotation *= Quaternion.Euler(new Vector3(0f, startAngle, 0f));
	}

	protected override void InitParameters()
	{
		// A quad of unit size spans twice the ortho size, the same footprint a projector of that
		// size would cover.
		base.transform.localScale = Vector3.one * 2f * orthographicSize;
		grounding.groundNormal = owner.groundNormal;
		grounding.groundPosition = owner.transform.position;
	}
}
