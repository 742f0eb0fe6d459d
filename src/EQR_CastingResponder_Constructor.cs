/*
 * Holds a casting implant still for a pause before letting its effect go on. BeginEffectResponse
 * stores the caster and effect, disengages the motor, cross-fades the summoning idle and starts
 * the clock. LateUpdate runs whichever update delegate is current. Once the pause has passed,
 * Update_Active re-engages the motor, sends OnContinueEffect to the effect and switches to the
 * do-nothing delegate, so this happens only once.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_CastingResponder_Constructor : ConstructorResponderBase
{
	delegate void UpdateDelegate();

	
// serialized attributes:
	public float dramaticPause;
	
// private attributes:
	UpdateDelegate updateDelegate;
	
	EffectResponderImplantALRITRA liveSpellCaster;
	GameObject liveSpellObject;
	float startTime;
	float elapsedTime;


// message processing:
	public override void BeginEffectResponse (EffectResponderImplantALRITRA implant, GameObject target, GameObject effect)
	{
		liveSpellCaster = implant;
		liveSpellObject = effect;

		liveSpellCaster.DisengageCharacterMotor();

		Animation implantAnimator = liveSpellCaster.GetComponent<Animation>();
		if (implantAnimator != null)
		{
			implantAnimator.CrossFade(ClipNames.IdleSummoning, 0.25f);
		}
		
		startTime = Time.time;
		updateDelegate = Update_Active;
	}


// messages from constructor framework
	public override Transform GetConstraintTransform(EffectResponderImplantALRITRA implant, string constraintName)
	{
		switch (constraintName)
		{
			case "Casting Anchor":
			{
				return implant.transform.Find(HierarchyPath.BaseAnchor);
			};
		}
		
		return null;
	}
	
	
// unity methods:
	protected override void Start()
	{
		// Keeps the delegate that BeginEffectResponse set if that call came before Start.
		if (updateDelegate == null)
		{
			updateDelegate = Update_DoNothing;
		}
	}
	

	void LateUpdate()
	{
		elapsedTime = Time.time - startTime;
		updateDelegate();
	}
	
	
// update methods:
	void Update_DoNothing()
	{
	}
	
	
	void  Update_Active()
	{
		if (elapsedTime > dramaticPause)
		{
			liveSpellCaster.EngageCharacterMotor();
			liveSpellObject.SendMessage("OnContinueEffect", SendMessageOptions.DontRequireReceiver);
			
			updateDelegate = Update_DoNothing;
		}
	}
	
}
