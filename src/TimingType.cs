/// <summary>
/// Shorter name for TimingALRITRA.Type.DURATION, as a compile-time constant.
/// </summary>
public static class TimingType
{
	public const TimingALRITRA.Type DURATION = TimingALRITRA.Type.DURATION;
}
