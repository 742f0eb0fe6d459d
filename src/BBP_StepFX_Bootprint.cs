using UnityEngine;

[AddComponentMenu("")]	// hiding from the Add Component menu --
						// users should not be adding this to anything directly.
public class BBP_StepFX_Bootprint : ZodiacProjectorALRITRA
{
	protected BBP_StepFX owner;


	const float ORTHO_SIZE_BIAS = 0.18f;		// effectively (projector.orthographicSize / stepScale); for convenience in BBP_StepFX

	// Lifecycle Methods ======================================

	public override void OnAwake()
	{
		base.OnAwake();

		// Must sit under a parent; the owner is null if that parent has no BBP_StepFX.
		this.owner = this.transform.parent.GetComponent<BBP_StepFX>();
	}

	protected override bool PreLaunchCheck()
	{
		// No owner, or projector footprints turned off, means no launch.
		return (this.owner != null && this.owner.projectorZodiacs && base.PreLaunchCheck());
	}

	protected override void InitParameters()
	{
		this.startAngle += this.owner.angle;

		// 0.18 per unit of stepScale; a stepScale of 2 gives an orthographic size of 0.36.
		this.projector.orthographicSize = BBP_StepFX_Bootprint.ORTHO_SIZE_BIAS * this.owner.stepScale;
		// A negative aspect ratio mirrors the projection for the left foot.
		this.projector.aspectRatio = (this.owner.rightFoot? 1.0f : -1.0f);
	}
}
