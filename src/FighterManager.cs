/*
 * Tracks how many heroes are unlocked, stored in PlayerPrefs and starting at 1. CheckNextHero
 * increments and saves the count, and ResetHeroesOnPrestige deactivates every fighter without
 * changing it.
 */
using UnityEngine;

public class FighterManager : PRINOFEN.Singleton<FighterManager>
{
	[HideInInspector]
	public int unlockedHeroCounter;
	public Transform heroTarget;
	public GameObject[] fighter;
	void Start ()
	{
		this.unlockedHeroCounter = PlayerPrefs.GetInt ("unlockedHeroCounter",1);
	}

	public void ResetHeroesOnPrestige ()
	{
		for (var i = 0; i < this.fighter.Length; i++) {
			this.fighter [i].SetActive (false);
		}
	}

	public void CheckNextHero ()
	{
		this.unlockedHeroCounter++;
		PlayerPrefs.SetInt ("unlockedHeroCounter", this.unlockedHeroCounter);
		Debug.Log ("unlockedHeroCounter " + this.unlockedHeroCounter);
	}
}
