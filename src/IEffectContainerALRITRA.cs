/// <summary>
/// An object holding child effects. Its children ask it whether to wait for OnContinue before they
/// launch.
/// </summary>
public interface IEffectContainerALRITRA
{
	bool StartEffectsInWaitState();
}
