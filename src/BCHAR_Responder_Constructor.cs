/*
 * Resolves the constraint names the constructor framework asks for to transforms on the implant,
 * each found by a HierarchyPath path relative to the implant's root. An unknown name, or a path
 * the rig lacks, yields null.
 */
using UnityEngine;

[AddComponentMenu("")]
public class BCHAR_Responder_Constructor : ConstructorResponderBase
{
	public override Transform GetConstraintTransform (EffectResponderImplantALRITRA implant, string constraintName)
	{
		switch (constraintName)
		{
			case "Base Anchor":
				return implant.transform.Find(HierarchyPath.BaseAnchor);
			
			case "Left Hand Mount":
				return implant.transform.Find(HierarchyPath.LeftHandMount);
			
			case "Right Hand Mount":
				return implant.transform.Find(HierarchyPath.RightHandMount);
			
			case "Left Foot Anchor":
				return implant.transform.Find(HierarchyPath.LeftFoot);
			
			case "Right Foot Anchor":
				return implant.transform.Find(HierarchyPath.RightFoot);
			
			case "Mid Body Anchor":
				return implant.transform.Find(HierarchyPath.MidBody);
		}
		
		return null;
	}

}
