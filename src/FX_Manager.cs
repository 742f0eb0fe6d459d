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
		// At the spawn point, raised a random height of up to 1.5.
		Instantiate (swordClashFX, swordClashFXPosToSpawn.position + Vector3.up * (Random.Range (0f, 1.5f)), Quaternion.identity);	
	}
}
