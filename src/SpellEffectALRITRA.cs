/// <summary>
/// Named effect base that adds a casting duration for spell effects.
/// </summary>
public abstract class SpellEffectALRITRA : NamedEffectALRITRA
{
	public float castingDuration;
}
