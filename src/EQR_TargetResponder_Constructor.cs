/*
 * Supplies foot and landing anchors for the earthquake target and adjusts the effect's parameters
 * from this component's settings; starting the response does nothing here.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_TargetResponder_Constructor : ConstructorResponderBase
{
	public override Transform GetConstraintTransform (EffectResponderImplantALRITRA implant, string constraintName)
	{
		switch (constraintName)
		{
			case "Left Foot Anchor":
				return implant.transform.Find(HierarchyPath.LeftFoot);

			case "Right Foot Anchor":
				return implant.transform.Find(HierarchyPath.RightFoot);

			case "Landing Anchor":
				return implant.transform.Find(HierarchyPath.BaseAnchor);
		}
		
		return null;
	}

	public float scaleModifier = 1f;
	public float vocalPitch = 1f;
	public bool grunting = true;


// message processing:
	public override bool ModifyEffectParameters (EffectResponderImplantALRITRA implant, object paramObject)
	{
		EarthquakeRomp.EQR_Parameters eqrParam = paramObject as EarthquakeRomp.EQR_Parameters;
		if (eqrParam != null)
		{
			// Only a modifier above 0.001 scales the effect, so zero or a negative value leaves
			// globalScale unchanged; with globalScale 2 and a modifier of 1.5 the result is 3.
			if (scaleModifier > 0.001f)
			{
				eqrParam.globalScale *= scaleModifier;
			}

			eqrParam.vocalPitch = vocalPitch;
			eqrParam.grunting = grunting;
			
			// True tells the caller the parameters were recognised; any other parameter type is
			// left untouched and returns false.
			return true;
		}
		
		return false;
	}


	public override void BeginEffectResponse(EffectResponderImplantALRITRA implant, GameObject target, GameObject effect)
	{
	}
}
