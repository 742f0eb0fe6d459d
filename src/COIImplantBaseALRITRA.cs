using UnityEngine;

/// <summary>
/// Marks a character's centre of interest, where missiles aim and effects attach: by default this
/// implant's own position.
/// </summary>
[AddComponentMenu("ReadyMade FX/Implants/COI Implant")]
public class COIImplantBaseALRITRA : MonoBehaviour
{
	public virtual Vector3 GetCOI()
	{
		return transform.position;
	}
}
