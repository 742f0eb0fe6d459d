/*
 * Keeps six float bonuses in PlayerPrefs. Start loads each one, and each public method adds 0.1 to
 * one bonus and saves it under the same key.
 */
using UnityEngine;
using PRINOFEN;

public class PlayerItemUpgrades : Singleton<PlayerItemUpgrades> 
{
	//Public Values
	public float extraAllDamage;
	public float criticalDamage;
	public float coinExtraValue;
	public float chestDropped;
	public float increaseTapDamage;
	public float increaseCriticalDamageChance;

	void Start () 
	{
		// A stored value replaces the field; when a key is missing, the value set in the Inspector
		// stays as the default.
		extraAllDamage = PlayerPrefs.GetFloat("extraAllDamage",extraAllDamage);
		criticalDamage = PlayerPrefs.GetFloat("criticalDamage",criticalDamage);
		coinExtraValue = PlayerPrefs.GetFloat("coinExtraValue",coinExtraValue);
		chestDropped = PlayerPrefs.GetFloat("chestDropped",chestDropped);
		increaseTapDamage = PlayerPrefs.GetFloat("increaseTapDamage",increaseTapDamage);
		increaseCriticalDamageChance = PlayerPrefs.GetFloat("increaseCriticalDamageChance",increaseCriticalDamageChance);
	}

	//Methods for Player Prefs
	public void Weapon()
	{
		// Increments are fixed at 0.1, so a stored 0.3 becomes 0.4; the key must match the one
		// read in Start.
		extraAllDamage += 0.1f;
		PlayerPrefs.SetFloat("extraAllDamage",extraAllDamage);
	}
	public void Scarf()
	{
		criticalDamage += 0.1f;
		PlayerPrefs.SetFloat("criticalDamage",criticalDamage);
	}
	public void Hat()
	{
		coinExtraValue += 0.1f;
		PlayerPrefs.SetFloat("coinExtraValue",coinExtraValue);
	}
	public void ParticleFX()
	{
		chestDropped += 0.1f;
		PlayerPrefs.SetFloat("chestDropped",chestDropped);
	}
	public void Outfit()
	{
		increaseTapDamage += 0.1f;
		PlayerPrefs.SetFloat("increaseTapDamage",increaseTapDamage);
	}
	public void SlashFX()
	{
		increaseCriticalDamageChance += 0.1f;
		PlayerPrefs.SetFloat("increaseCriticalDamageChance",increaseCriticalDamageChance);
	}
}
