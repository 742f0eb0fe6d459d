using UnityEngine;

/// <summary>
/// A zodiac projector of a selection marker (Selectron group); the group keeps it at the selected
/// object.
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Selectron Zodiac Projector")]
public class SelectronZodiacProjectorALRITRA : ZodiacProjectorALRITRA
{
}
