using UnityEngine;

[AddComponentMenu("")]	// hiding from the Add Component menu --
						// users should not be adding this to anything directly.
public class BBP_StepFX_Bootprint_QZ : ZodiacQuadALRITRA
{
	protected BBP_StepFX owner;

	// Lifecycle Methods ======================================

	public override void OnAwake()
	{
		this.owner = this.transform.parent.GetComponent<BBP_StepFX>();
	}

	public override void OnStart()
	{
		if (this.owner != null && !this.owner.rightFoot)
		{
			// If we're a left foot, we mirror the trail texture.
			// (This is better than mirroring the poly itself since the trailfx shader has directional smoothing.)
			Mesh mesh = this.GetComponent<MeshFilter>().mesh;
			// mesh.uv returns a copy, so the edited array has to be assigned back below.
			Vector2[] uvs = mesh.uv;
			for (int i = 0; i < uvs.Length; i++)
			{
				// A U of exactly 0 becomes 1, and every other U becomes 0.
				uvs[i].x = (uvs[i].x == 0.0f? 1.0f : 0.0f);
			}
			mesh.uv = uvs;
		}
	}

	protected override bool PreLaunchCheck()
	{
		// No owner, or planar footprints turned off, means no launch.
		return (this.owner != null && this.owner.planarZodiacs && base.PreLaunchCheck());
	}

	protected override void InitParameters()
	{
		// 0.36 per unit of stepScale; a stepScale of 1.5 gives a scale of 0.54.
		transform.localScale = Vector3.one * (0.36f * this.owner.stepScale);
		// Ground data comes from the owner, which SetParameters fills.
		this.grounding.groundNormal = this.owner.groundNormal;
		this.grounding.groundPosition = this.owner.groundPosition;
	}
}
