/*
 * A Fighter subclass whose UpgradeLevel simply defers to the base version.
 */
using UnityEngine;
using UnityEngine.UI;
using PRINOFEN;

public class NickWarrior8: Fighter
{

    public NickWarrior8()
    {

    }





	public override void UpgradeLevel ()
	{
		base.UpgradeLevel ();
	}
}
