using UnityEngine;
using System;

/// <summary>
/// One piece of debris thrown by SSB_BallisticDebrisBarrage, which sets power, direction and
/// scale after Instantiate. On its first frame it takes its scale and is thrown along direction
/// at power, and its trails (SSB_DebrisTrail, which start with emission off) begin to emit.
/// Removed once its leaves are done.
/// </summary>
[AddComponentMenu("")]
public class SSB_BallisticDebrisUnit : EffectGroupALRITRA
{
	[NonSerialized]
	public float power;
	[NonSerialized]
	public Vector3 direction;
	[NonSerialized]
	public float scale = 1f;

	private bool thrown;

	private void Update()
	{
		if (thrown)
		{
			return;
		}
		thrown = true;
		transform.localScale *= scale;
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null)
		{
			body.AddForce(direction.normalized * power, ForceMode.VelocityChange);
		}
		foreach (SSB_DebrisTrail trail in GetComponentsInChildren<SSB_DebrisTrail>())
		{
			trail.GetComponent<ParticleSystem>().enableEmission = true;
		}
	}
}
