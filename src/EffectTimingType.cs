/// <summary>
/// Exposes the duration timing type under a shorter constant name.
/// </summary>
public static class EffectTimingType
{
	public const TimingALRITRA.Type Duration = TimingALRITRA.Type.DURATION;
}
