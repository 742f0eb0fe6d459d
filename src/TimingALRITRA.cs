/// <summary>
/// Timing types of the tech effects. Duration (0) is the only one; TimingType and EffectTimingType
/// name the same value.
/// </summary>
public static class TimingALRITRA
{
	public enum Type
	{
		DURATION = 0
	}
}
