using UnityEngine;


//
// EFFECT GROUP: Flame Broil Fire Ring Flames
//
[AddComponentMenu("")]
public class FB_FireRing_Flames : ParticleSystemALRITRA
{
	//
	// INSPECTOR FIELDS: public, visible in inspector

	public float startAngle;
	public float rotationRate;

	public ALRITRACore.GroundConformData groundConform;
	

	//
	// UTILITY FIELDS

	protected FB_FireRing owner = null;

	Vector3 localPos;


	//
	// BASE OVERRIDES

	public override void OnAwake()
	{
		base.OnAwake();

		// Get shared data from nearest parent-valid ancestor
		owner = transform.parent.parent.GetComponent<FB_FireRing>();

		if (groundConform.raycastLayerMask == 0)
			groundConform.raycastLayerMask = ALRITRACore.GetWalkableLayerMask();
	}

	public override void OnStart()
	{
		base.OnStart();

		// Save initial offset
		localPos = transform.localPosition;
	}

	protected override bool PreLaunchCheck()
	{
		return	owner != null &&
				base.PreLaunchCheck();
	}

	public override void OnUpdate()
	{
		base.OnUpdate();

		// Reset child orbit
		transform.localPosition = localPos;


		// Spin parent individually
		float angleZ = Mathf.Repeat(startAngle + this.timing.elapsedTime * rotationRate, 360);
		this.transform.parent.localEulerAngles = new Vector3(0, angleZ, 0);


		// Conform to ground
		Vector3 groundPosition, groundNormal;
		ALRITRACore.ConformToGround(groundConform, transform.position, out groundPosition, out groundNormal);
		// This keeps the flames 0.10 above the ground so they don't sink into it.
		groundPosition.y += 0.10f;
		transform.position = groundPosition;
	}

	public override void OnDeactivate()
	{
		// Maintain visibility if parent is set to hideFlag to prevent the 0.5 - 0.75 second glitch
		GameObject parentObject = thisParticleSystem.transform.parent.gameObject;

		// The pivot is hidden if the ring root is hidden, so it does not show in the hierarchy
		// before it is destroyed.
		if (parentObject.transform.parent != null && parentObject.transform.parent.hideFlags == HideFlags.HideInHierarchy)
			parentObject.hideFlags = HideFlags.HideInHierarchy;

		base.OnDeactivate();

		// Wait for particle emitters to be done, then destory the parent explicitly after completion
		GameObject.Destroy(parentObject);
	}
}
