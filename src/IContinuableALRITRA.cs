/// <summary>
/// A child effect that waits for its container's OnContinue (see EffectGroupALRITRA.EndContainerWaitState).
/// </summary>
public interface IContinuableALRITRA
{
	void OnContinue();

	/// <summary>
	/// True keeps OnContinue from reaching the children below this one.
	/// </summary>
	bool DoNotPropagateOnContinue();
}
