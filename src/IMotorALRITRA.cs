/// <summary>
/// A character's motor, as effects see it: they suspend its control while they move the body, and
/// read whether it is in the air.
/// </summary>
public interface IMotorALRITRA
{
	bool IsSuspended();

	void SetSuspendedState(bool flag);

	bool IsAirborne();
}
