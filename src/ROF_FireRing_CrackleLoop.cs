/*
 * Audio loop for the burning ring that rides on a pivot transform under the fire ring. Each update
 * it moves to the ring's edge on the side facing the main camera and drops to terrain height. Its
 * duration-based timing is stretched to match the ring's lifetime.
 */
using UnityEngine;
[AddComponentMenu("")]
public class ROF_FireRing_CrackleLoop : AudioSourceALRITRA
{
	protected ROF_FireRing owner;

	private DurationTimingALRITRA liveTiming;

	public override void OnAwake()
	{
		if (timing.timingType != TimingALRITRA.Type.DURATION)
		{
			Debug.LogWarning(GetType().Name + ": Requires Duration effect-timing. => " + name);
			Object.Destroy(gameObject);
		}
		else
		{
			liveTiming = timing as DurationTimingALRITRA;
			base.OnAwake();
			// The owner is the grandparent because the direct parent is a pivot that OnUpdate
			// rotates and OnDestroy removes.
			owner = transform.parent.parent.GetComponent<ROF_FireRing>();
		}
	}

	protected override bool PreLaunchCheck()
	{
		return owner != null && base.PreLaunchCheck();
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		// Offsetting along local z by ringRadius and then turning the pivot toward the camera on
		// the horizontal plane puts the sound on the ring edge nearest the listener.
		transform.localPosition = new Vector3(0f, 0.25f, owner.ringRadius);
		Vector3 toCamera = Camera.main.transform.position - transform.parent.position;
		toCamera.y = 0f;
		toCamera.Normalize();
		transform.parent.rotation = Quaternion.LookRotation(toCamera);
		if (Terrain.activeTerrain != null)
		{
			Vector3 position = transform.position;
			float terrainHeight = Terrain.activeTerrain.SampleHeight(position);
			// SampleHeight is relative to the terrain's origin, so the terrain's own y is added to
			// get a world height.
			position.y = Terrain.activeTerrain.transform.position.y + terrainHeight;
			transform.position = position;
		}
	}

	public void OnDestroy()
	{
		// The pivot exists only for this loop, so it is detached and destroyed along with it.
		if (transform.parent != null)
		{
			GameObject pivot = transform.parent.gameObject;
			transform.parent = null;
			if (pivot != null)
			{
				Object.Destroy(pivot);
			}
		}
	}

	protected override void InitParameters()
	{
		// With the default ringDuration of 10.6, the loop lasts 8.4 seconds, and the visibility
		// curve is rescaled to that length.
		float loopDuration = owner.ringDuration - 2.2f;
		if (liveTiming.duration != loopDuration)
		{
			liveTiming.duration = loopDuration;
			liveTiming.ScaleVisibilityCurve(loopDuration);
		}
		transform.localPosition = new Vector3(0f, 0.25f, owner.ringRadius);
	}
}
