/*
 * Drives one flame cluster of the ring through three phases run from LateUpdate by a delegate.
 * Start lays out the timeline and spawns the flame 1.5 units out from the centre on the ground.
 * Preroll waits for the delay. Swirl rotates at 120 degrees per second while pushing the radius
 * node out to ringRadius along swirlCurve. Spin keeps rotating at full radius. Once the flame
 * object is gone, the motor destroys itself.
 */
using UnityEngine;
[AddComponentMenu("")]
public class ROF_SwirlMotor : EffectGroupALRITRA
{
	private delegate void UpdateDelegate();

	public float delay;

	public float swirlDuration;

	public AnimationCurve swirlCurve;

	public Transform radiusNode;

	public ALRITRACore.GroundConformData groundConform;

	/// <summary>
	/// This and the following fields are not serialized, so they keep their defaults unless
	/// ROF_FireRing_ClusterSpawner assigns them right after Instantiate.
	/// </summary>
	[System.NonSerialized]
	public float angleOffset;

	[System.NonSerialized]
	public bool projectorZodiacs = true;

	[System.NonSerialized]
	public bool planarZodiacs;

	[System.NonSerialized]
	public bool lights = true;

	[System.NonSerialized]
	public float ringRadius = 11.63f;

	[System.NonSerialized]
	public float ringDuration = 10.6f;

	[System.NonSerialized]
	public ROF_FireCluster fireClusterPrefab;

	[System.NonSerialized]
	public bool hideFireClusters = true;

	/// <summary>
	/// The flame cluster spawned in Start. Once it is destroyed, the swirl and spin updates tear
	/// down this motor.
	/// </summary>
	private ROF_FireCluster liveFlame;

	private float startTime;

	private float activateTime;

	private float spinTime;

	private Vector3 groundPos;

	private Vector3 radiusNodeStartingLocalPos;

	private UpdateDelegate updateDelegate;

	protected override void Start()
	{
		// Example timeline: with startTime 5, delay 1 and swirlDuration 2, the swirl runs from 6
		// to 8 and spinning starts at 8.
		base.Start();
		startTime = Time.time;
		activateTime = startTime + delay;
		spinTime = activateTime + swirlDuration;
		// Each motor's yaw begins at the angle it was assigned by the spawner.
		transform.localEulerAngles = new Vector3(0f, angleOffset, 0f);
		radiusNodeStartingLocalPos = radiusNode.localPosition;
		// The flame starts 1.5 units from the centre, which is also the lower bound of the swirl's
		// lerp.
		radiusNodeStartingLocalPos.z = 1.5f;
		radiusNode.localPosition = radiusNodeStartingLocalPos;
		if (groundConform.raycastLayerMask == 0)
		{
			groundConform.raycastLayerMask = ALRITRACore.GetWalkableLayerMask();
		}
		Vector3 position;
		Vector3 normal;
		ALRITRACore.ConformToGround(groundConform, radiusNode.position, out position, out normal);
		// Flames sit 0.25 above the conformed ground point.
		position.y += 0.25f;
		ActivateFlame(position, normal);
		updateDelegate = Update_Preroll;
	}

	protected override void LateUpdate()
	{
		updateDelegate();
	}

	private void Update_Preroll()
	{
		if (Time.time >= activateTime)
		{
			updateDelegate = Update_Swirl;
		}
	}

	private void Update_Swirl()
	{
		if (liveFlame == null)
		{
			Object.Destroy(gameObject);
			return;
		}
		float elapsed = Time.time - startTime;
		// Yaw is measured from startTime and wrapped to 0 to 360. For example, 4 seconds gives
		// 480, which wraps to 120, plus angleOffset.
		transform.eulerAngles = new Vector3(0f, angleOffset + Mathf.Repeat(elapsed * 120f, 360f), 0f);
		float swirlProgress = (Time.time - activateTime) / swirlDuration;
		// Mathf.Lerp clamps its factor to 0 to 1. A curve value of 0.5 with ringRadius 11.63 gives
		// 1.5 + 0.5 × 10.13 = 6.565.
		radiusNodeStartingLocalPos.z = Mathf.Lerp(1.5f, ringRadius, swirlCurve.Evaluate(swirlProgress));
		radiusNode.localPosition = radiusNodeStartingLocalPos;
		Vector3 position;
		Vector3 normal;
		ALRITRACore.ConformToGround(groundConform, radiusNode.position, out position, out normal);
		position.y += 0.25f;
		// The ground is resampled every frame, so the flame follows terrain as its radius and
		// angle change.
		liveFlame.transform.position = position;
		liveFlame.groundNormal = normal;
		if (Time.time >= spinTime)
		{
			updateDelegate = Update_Spin;
			// Snaps to the exact radius so spinning isn't left at the last curve sample.
			radiusNodeStartingLocalPos.z = ringRadius;
			radiusNode.localPosition = radiusNodeStartingLocalPos;
		}
	}

	private void Update_Spin()
	{
		if (liveFlame == null)
		{
			Object.Destroy(gameObject);
			return;
		}
		float elapsed = Time.time - startTime;
		transform.eulerAngles = new Vector3(0f, angleOffset + Mathf.Repeat(elapsed * 120f, 360f), 0f);
		Vector3 position;
		Vector3 normal;
		ALRITRACore.ConformToGround(groundConform, radiusNode.position, out position, out normal);
		position.y += 0.25f;
		liveFlame.transform.position = position;
		liveFlame.groundNormal = normal;
	}

	public override void OnInterruptEffect()
	{
		if (liveFlame != null)
		{
			liveFlame.BroadcastMessage("OnInterruptEffect");
		}
		Object.Destroy(gameObject);
	}

	/// <summary>
	/// Passes the motor's flags, index and duration on to the cluster. Parenting it under
	/// radiusNode carries it along with the node between position updates.
	/// </summary>
	private void ActivateFlame(Vector3 pos, Vector3 normal)
	{
		liveFlame = Object.Instantiate(fireClusterPrefab, pos, Quaternion.identity);
		liveFlame.InitEffectGroupInstance(effectRoot, "FireCluster " + groupIndex, hideFireClusters);
		liveFlame.groupIndex = groupIndex;
		liveFlame.projectorZodiacs = projectorZodiacs;
		liveFlame.planarZodiacs = planarZodiacs;
		liveFlame.lights = lights;
		liveFlame.ringDuration = ringDuration;
		liveFlame.groundNormal = normal;
		if (radiusNode != null)
		{
			liveFlame.transform.parent = radiusNode;
		}
	}
}
