using UnityEngine;

/// <summary>
/// A tech effect without a timing: it fires once (OnActivate) at launch, or on its container's
/// OnContinue, and its postroll removes it once what it fired is over.
/// </summary>
public class TechEffectOneShotALRITRA : TechEffectALRITRA, IContinuableALRITRA
{
	public bool DoNotPropagateOnContinue()
	{
		return false;
	}
}
