/*
 * Strike effect with a wait-then-active state delegate. Awake marks the group as waiting, and
 * Start shrinks the strike to zero scale. If the target's responder accepts the effect it is
 * notified; otherwise the strike continues by itself. Once OnContinueEffect ends the wait, the
 * active state scales the strike along strikeCurve, can face the camera, and raycasts toward
 * strikeNode. At the first hit it spawns a LightningImpact there with randomized rotation, offset
 * and scale. After duration it destroys itself with a two-second delay.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class LightningStrike : NamedEffectALRITRA
{
	[Serializable]
	public class LST_Parameters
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
	public bool faceCamera;
	public Vector2 rotationRateRange = new Vector2(500f, 700f);
	public int flickerCount;
	public LightningImpact lightningImpact;
	/// <summary>
	/// The width range drives the x and z scale of spawned impacts; the height range drives y.
	/// </summary>
	public Vector2 LightningImpactScaleRangeWidth = new Vector2(1f, 1f);
	public Vector2 LightningImpactScaleRangeHeight = new Vector2(1f, 1f);
	public bool detectImpact;
	/// <summary>
	/// The raycast end point; it is destroyed and cleared after the first hit, so each strike
	/// spawns at most one impact.
	/// </summary>
	public Transform strikeNode;
	public LST_Parameters strikeParameters;

	private float startTime;

	private delegate void UpdateDelegate();

	private	UpdateDelegate  updateDelegate;

	protected override void Awake()
	{
		base.Awake();

		// Set after base.Awake; the wait is ended by EndContainerWaitState in OnContinueEffect.
		groupWillWait = true;
		
		// Without an impact prefab there is nothing to spawn, so hit detection is switched off.
		if (lightningImpact == null)
		{
			detectImpact = false;
		}
	}

	protected override void Start()
	{
		base.Start();
		
		EffectResponderImplantALRITRA   impactTarget = ResolveImpactTarget();

		// Set here rather than on continue, so time spent waiting counts against duration.
		startTime = Time.time;
		
		// Zero scale keeps the strike invisible until the active state applies the curve.
		transform.localScale = new Vector3(0,0,0);
		
		// A notified target is expected to answer with OnContinueEffect; with no responder, the
		// continue is scheduled through Invoke instead of called inline.
		if (impactTarget != null)
		{
			impactTarget.OnBeginEffect(effectName, effectTarget, gameObject);
		}
		else
		{
			//  No handler, no need to wait
			Invoke("OnContinueEffect", 0.0f);
		}
		
		// Keeps a state already set during the calls above instead of overwriting it.
		if (updateDelegate == null)
		{
			updateDelegate = new UpdateDelegate(Update_WaitForContinue);
		}
	}

	protected override void LateUpdate() 
	{
		updateDelegate();
	}

	public  void  OnContinueEffect()
	{
		EndContainerWaitState();

		updateDelegate = new UpdateDelegate(Update_Active);
	}

	private  void  Update_DoNothing()
	{
	}

	private  void  Update_WaitForContinue()
	{
	}

	private  void  Update_Active()
	{
		float age = (Time.time - startTime);
		
		if (age > duration)
		{
            // Returns before scaling, so the strike keeps its last scale for the two seconds until
            // removal; this branch runs again each of those frames.
            Destroy(gameObject, 2f);
			return;
		}
		
		float normal = 0.0f;
		 
		// As in LightningImpact, a zero duration keeps the curve at 0.
		if (duration > 0.0f)
		{
			normal = age / duration;
		}

		float calculatedScale = strikeCurve.Evaluate(normal);

		transform.localScale = strikeScale * calculatedScale;

		if (faceCamera)	//  always face camera
		{
			transform.LookAt(Camera.main.transform);
            
		}

		if (detectImpact && strikeNode != null)
		{
			// A hit spawns the impact, after which the node is dropped so the raycast stops.
			if (LightningStrikeImpact(strikeNode.position))
			{
				Destroy(strikeNode.gameObject);
				strikeNode = null;
			}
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

		// The specific effect name is tried first and then "Generic Explosion"; only the first
		// match receives strikeParameters.
		if (impactTarget.IsValidEffectResponder(effectName, effectTarget, gameObject))
		{
			impactTarget.ModifyEffectParameters(effectName, strikeParameters);
			return impactTarget;
		}
		else
		if (impactTarget.IsValidEffectResponder("Generic Explosion", effectTarget, gameObject))
		{
			return impactTarget;
		}

		return null;
	}

	private bool LightningStrikeImpact(Vector3 strikeEnd)
	{
		Vector3 lightningPosition = transform.position; //lightning Strike position
		Vector3 vectorToLightningEnd = strikeEnd - lightningPosition; //lightning End Position minus Lightning Start position gives us
																	  //a Vector to the Lightning End
		float rayLength = vectorToLightningEnd.magnitude; //Length of rayCast is length of Vector from strike to end
		RaycastHit hit;
		// The ray is limited to the strike-to-node distance, so only colliders between the strike
		// and the node count.
		if (Physics.Raycast(lightningPosition, vectorToLightningEnd, out hit, rayLength))
		{
			LightningImpact newStrikeImpact = Instantiate(lightningImpact, hit.point, Quaternion.identity);
			if (newStrikeImpact != null)
			{
				newStrikeImpact.InitEffectGroupInstance(effectRoot, "Lightning Impact", false); //do not hide hierarchy

				// Rotate it randomly
				newStrikeImpact.transform.Rotate(Vector3.up, UnityEngine.Random.value * 360);

				//Move it randomly down
				float distanceToMoveDown = UnityEngine.Random.Range(-0.4f, 0.4f);
				// The impact spawned with identity rotation and was turned only about up, so this
				// moves it along world up by up to 0.4 either way.
				newStrikeImpact.transform.Translate(0, distanceToMoveDown, 0);

				//Scale it randomly
				var xScale = UnityEngine.Random.Range(this.LightningImpactScaleRangeWidth.x, this.LightningImpactScaleRangeWidth.y);
				var yScale = UnityEngine.Random.Range(this.LightningImpactScaleRangeHeight.x, this.LightningImpactScaleRangeHeight.y);
				// For example, a width roll of 1.5 and a height roll of 2 give a scale of (1.5, 2,
				// 1.5).
				newStrikeImpact.strikeScale = new Vector3(xScale, yScale, xScale);

				//Set other parameters
				newStrikeImpact.sparkProbability = 1f;
				newStrikeImpact.scorchedEarth = true;
				newStrikeImpact.impactForce = true;
			}

			return true;
		}

		return false;
	}
}
