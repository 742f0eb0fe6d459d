/*
 * Accepts a target effect only when none with the same name is already active on the implant, then
 * anchors it to the ribs.
 */
using UnityEngine;

[AddComponentMenu( "" )]
public class UIF_TargetResponder_MageRobot : MageRobotResponderBase
{
	public override bool IsValidEffectResponder (
		EffectResponderImplantALRITRA implant,
		GameObject target )
	{
		return implant.GetActiveEffectCountByName( effectName ) == 0;
	}

	public override void BeginEffectResponse (
		EffectResponderImplantALRITRA implant,
		GameObject target,
		GameObject effect )
	{
		base.BeginEffectResponse( implant, target, effect );
	}

	public override Transform GetConstraintTransform (
		EffectResponderImplantALRITRA implant,
		string constraintName )
	{
		if (constraintName == "Anchor")
		{
			Transform mid = implant.transform.Find( HierarchyPath.Ribs );

			// Falls back to the implant root if the Ribs bone is missing, so Anchor always
			// resolves.
			return mid != null ? mid : implant.transform;
		}

		return null;
	}
}
