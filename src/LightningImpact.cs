/*
 * Impact effect that tells the target's responder it has begun on Start. Until its age exceeds
 * duration, each LateUpdate scales it by strikeScale times strikeCurve at the normalized age, and
 * exposes that factor as runtimeScale for child effects. After that it hands over to the base
 * LateUpdate. It can also face the main camera every frame.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class LightningImpact : NamedEffectALRITRA
{
	[Serializable]
	public class LIM_Parameters
	{
		public  bool	planarZodiacs   = false;
		public  bool	enableShockRing = true;
		public  bool	scorchedEarth   = true;
		public  bool	projectorZodiacs = true;

		public  bool	explosionForce    = true;
	}

	public float duration;
	public Vector3 strikeScale = new Vector3(1,1,1);
	public AnimationCurve strikeCurve;
	/// <summary>
	/// Child effects read this each frame, for instance the hit zodiac's projector size.
	/// </summary>
	public float   runtimeScale = 1.0f;
	public bool faceCamera;
	/// <summary>
	/// These tuning fields are read by the child effects: tendrils use flickerCount and
	/// flickerScaleRange, sparks use sparkProbability, and scorched earth uses scorchedEarth.
	/// </summary>
	public int flickerCount = 1;
	public Vector2 flickerScaleRange;
	public float sparkProbability = 1;
	public bool scorchedEarth;
	public bool impactForce;
	public LIM_Parameters impactParameters;

	private float startTime;

	protected override void Start()
	{
		base.Start();
		
		startTime = Time.time;

		EffectResponderImplantALRITRA   impactTarget = ResolveImpactTarget();

		if (impactTarget != null)
		{
			impactTarget.OnBeginEffect(effectName, effectTarget, gameObject);
		}
	}

	protected override void LateUpdate()
	{
		float age = (Time.time - startTime);

		if (age > duration)
		{
			base.LateUpdate();
		}
		else
		{
			float normal = 0.0f;
			// A duration of 0 keeps the curve at its start and avoids dividing by zero; age 0.3
			// over duration 0.6 evaluates the curve at 0.5.
			if (duration > 0.0f)
			{
				normal = age / duration;
			}

			runtimeScale = strikeCurve.Evaluate(normal);

			transform.localScale = strikeScale * runtimeScale;
		}

		if (faceCamera)	//  always face camera
		{
			transform.LookAt(Camera.main.transform);
		}
	}

	private  EffectResponderImplantALRITRA  ResolveImpactTarget()
	{
		if (effectTarget == null)
		{
			return null;
		}

		EffectResponderImplantALRITRA  impactTarget = effectTarget.GetComponent<EffectResponderImplantALRITRA>();

		if (impactTarget == null)
		{
			return null;
		}

		// The effect-specific name is tried first and then "Generic Explosion"; only the first
		// match receives impactParameters.
		if (impactTarget.IsValidEffectResponder(effectName, effectTarget, gameObject))
		{
			impactTarget.ModifyEffectParameters(effectName, impactParameters);
			return impactTarget;
		}
		else
		if (impactTarget.IsValidEffectResponder("Generic Explosion", effectTarget, gameObject))
		{
			return impactTarget;
		}

		return null;
	}
}
