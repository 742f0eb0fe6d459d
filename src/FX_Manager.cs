using UnityEngine;

public class FX_Manager : PRINOFEN.Singleton<FX_Manager>
{
	public Transform swordClashFXPosToSpawn;
	public GameObject swordClashFX;
	void Start ()
	{
		
	}
	public void InstantiateFX ()
	{
		// Scales the spawn point's position from the world origin, so the effect appears somewhere
		// along that line, up to 1.5 times as far.
		Instantiate (swordClashFX, swordClashFXPosToSpawn.position * (Random.Range (0f, 1.5f)), Quaternion.identity);	
	}
}
