/*
 * Selection effect group that copies its settings from a selectron parameter struct when created.
 * Each LateUpdate it then follows its mount point, and it destroys itself once no child effects
 * remain or the mount point is gone.
 */
using UnityEngine;

[AddComponentMenu("ReadyMade FX/Selection/Selectron Group")]
public class SelectronGroupALRITRA : EffectGroupALRITRA
{
	/// <summary>
	/// These fields are not serialized, so they hold values only after SetParameters runs.
	/// </summary>
	[System.NonSerialized]
	public float globalScale;

	[System.NonSerialized]
	public bool projectorZodiacs = false;

	[System.NonSerialized]
	public bool planarZodiacs = false;

	[System.NonSerialized]
	public Transform mountPoint;

	[System.NonSerialized]
	public Transform centerMountPoint;

	[System.NonSerialized]
	public BasicSelectronALRITRA selectron;

	//setup parameters on effect creation
	public virtual void SetParameters(BasicSelectronALRITRA.SELE_Parameters parameters)
	{
		projectorZodiacs = parameters.projectorZodiacs;
		planarZodiacs = parameters.planarZodiacs;
		mountPoint = parameters.mountPoint;
		centerMountPoint = parameters.centerMountPoint;
		globalScale = parameters.globalScale;
		selectron = parameters.selectron;
	}
	
	protected override void LateUpdate()
	{
		// This check runs before the position copy, so a missing mountPoint ends the group instead
		// of being read.
		if(!HasActiveChildEffects() || mountPoint == null)
		{
			Destroy(gameObject);
			return;
		}
		
		transform.position = mountPoint.position;
	}
	
	/// <summary>
	/// Interrupts are ignored; the group ends only through the LateUpdate check.
	/// </summary>
	public override void OnInterruptEffect()
	{
	}
}
