using UnityEngine;

/// <summary>
/// On a spawned object: launches an effect on it when it appears, and another when it goes, after
/// which the object is removed once that effect is over.
/// </summary>
[AddComponentMenu("ReadyMade FX/Implants/DeMaterialize Implant")]
public class DeMaterializeImplantALRITRA : MonoBehaviour
{
	public NamedEffectALRITRA materializeEffect;
	public NamedEffectALRITRA dematerializeEffect;

	NamedEffectALRITRA liveDematerialize;
	bool dematerializing;

	public void Materialize()
	{
		Launch(materializeEffect);
	}

	public void Dematerialize()
	{
		liveDematerialize = Launch(dematerializeEffect);
		dematerializing = true;
	}

	void Update()
	{
		if (dematerializing && liveDematerialize == null)
		{
			Destroy(gameObject);
		}
	}

	NamedEffectALRITRA Launch(NamedEffectALRITRA effectPrefab)
	{
		NamedEffectALRITRA effect = Instantiate(effectPrefab, transform.position, transform.rotation);
		effect.effectTarget = gameObject;
		return effect;
	}
}
