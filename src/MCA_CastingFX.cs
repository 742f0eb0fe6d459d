/*
 * Effect group holding casting settings copied from MageCastingAura.MCA_Parameters by
 * SetParameters, so child effects such as the GUI casting bar can read them from their parent; the
 * fields are not serialized, so they hold only defaults or what SetParameters wrote.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class MCA_CastingFX : EffectGroupALRITRA
{	
	[NonSerialized]
	public float castingDuration;
	[NonSerialized]
	public bool  displayGUICastingBar       = true;
	[NonSerialized]
	public bool  displayCharacterCastingBar = true;

	public void SetParameters(MageCastingAura.MCA_Parameters parameters)
	{
		displayGUICastingBar = parameters.displayGUICastingBar;
		displayCharacterCastingBar = parameters.displayCharacterCastingBar;
		castingDuration = parameters.castingDuration;
	}
}
