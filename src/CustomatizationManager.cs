/*
 * Manages the hero's six kinds of cosmetic items: weapon, orb, hat, click colour, outfit and aura.
 * Each kind tracks which of its seven slots are bought, which one is equipped, and a bonus that
 * grows with each purchase. Start restores all of this from PlayerPrefs and re-equips the saved
 * items through the same Update methods the shop calls. Each Update method checks whether the item
 * is already owned. If not, it charges gems for slots 4 to 6 or checks prestige for lower slots,
 * then adds the bonus and hands off to a private Set method. The Set method marks the item owned,
 * swaps the visual, saves the equipped index and relabels the shop entry.
 */
using UnityEngine;
using PRINOFEN;

public class CustomatizationManager : Singleton<CustomatizationManager>
{
	/// <summary>
	/// Gem prices for slots 4, 5 and 6 of each kind, read at index minus 4. Only the first three
	/// entries are ever used.
	/// </summary>
	public int[] WeaponPrice;
	public int[] orcPrice;
	public int[] hatPrice;
	public int[] clickTouchPrice;
	public int[] outfitPrice;
	public int[] auraPrice;

	[HideInInspector]
	public float allExtraDamage = 0;
	[HideInInspector]
	public float criticalDamageOrc = 0;
	/// <summary>
	/// Whole-number total, because each hat bonus is truncated to an int before it is added. For
	/// example, slot 1 gives 0.01 × 50 = 0.5, which adds 0.
	/// </summary>
	public int extraCoinsHat = 0;
	[HideInInspector]
	public float extraChestCoinsTouchClick = 0;
	[HideInInspector]
	public float tunderStrikeOutfit = 0;
	[HideInInspector]
	public float tapDamageAura = 0;

	/// <summary>
	/// Instance currently attached to a socket. Only this instance is destroyed when another item
	/// is equipped. It is null until the first Set call.
	/// </summary>
	private GameObject _tempWeaponObj;
	private GameObject _tempOrbObj;
	private GameObject _tempHatObj;

	/// <summary>
	/// Sockets that spawned items are parented to: weapons go on the left hand, orbs on the right
	/// hand, hats on the head.
	/// </summary>
	public GameObject head;
	public GameObject handRight;
	public GameObject handLeft;
	public Renderer outfitRenderer;
	public Projector auraProjector;
	public GameObject[] weapons;
	public GameObject[] orbs;
	public GameObject[] hats;
	public Color[] clickTouchColor;
	public Texture[] outfits;
	public Texture2D[] aurasTextures;

	[HideInInspector]
	public int[] weaponCounterBuy = new int[7];
	[HideInInspector]
	public int[] orbCounterBuy = new int[7];
	[HideInInspector]
	public int[] hatCounterBuy = new int[7];
	[HideInInspector]
	public int[] clickTouchCounterBuy = new int[7];
	[HideInInspector]
	public int[] outfitCounterBuy = new int[7];
	[HideInInspector]
	public int[] auraCounterBuy = new int[7];

	/// <summary>
	/// Index of the equipped item per kind. It is used only in Start to restore the loadout and
	/// defaults to 0 when nothing was saved.
	/// </summary>
	private int weaponCounter = 0;
	private int orbCounter = 0;
	private int hatCounter = 0;
	private int clickTouchCounter = 0;
	private int outfitCounter = 0;
	private int auraCounter = 0;

	//---------------------GameMethods-----------------------------------------------------
	private void Start()
	{
		// Each saved value falls back to the field's current value, so a first run starts at slot
		// 0 with zero bonuses.
		weaponCounter = PlayerPrefs.GetInt("weaponCounter", weaponCounter);
		orbCounter = PlayerPrefs.GetInt("orbCounter", orbCounter);
		hatCounter = PlayerPrefs.GetInt("hatCounter", hatCounter);
		clickTouchCounter = PlayerPrefs.GetInt("clickTouchCounter", clickTouchCounter);
		outfitCounter = PlayerPrefs.GetInt("outfitCounter", outfitCounter);
		auraCounter = PlayerPrefs.GetInt("auraCounter", auraCounter);

		allExtraDamage = PlayerPrefs.GetFloat("allExtraDamage", allExtraDamage);
		criticalDamageOrc = PlayerPrefs.GetFloat("criticalDamageOrc", criticalDamageOrc);
		extraCoinsHat = PlayerPrefs.GetInt("extraCoinsHat", extraCoinsHat);
		extraChestCoinsTouchClick = PlayerPrefs.GetFloat("extraChestCoinsTouchClick", extraChestCoinsTouchClick);
		tunderStrikeOutfit = PlayerPrefs.GetFloat("tunderStrikeOutfit", tunderStrikeOutfit);
		tapDamageAura = PlayerPrefs.GetFloat("tapDamageAura", tapDamageAura);

		// Ownership must be loaded before the Update calls below, because those calls decide
		// between charging and plain re-equipping based on these flags.
		for (int w = 0; w < weapons.Length; w++)
		{
			weaponCounterBuy[w] = PlayerPrefs.GetInt("weaponCounterBuy" + w, weaponCounterBuy[w]);
		}
		for (int o = 0; o < orbs.Length; o++)
		{
			orbCounterBuy[o] = PlayerPrefs.GetInt("orbCounterBuy" + o, orbCounterBuy[o]);
		}
		for (int h = 0; h < hats.Length; h++)
		{
			hatCounterBuy[h] = PlayerPrefs.GetInt("hatCounterBuy" + h, hatCounterBuy[h]);
		}
		for (int c = 0; c < clickTouchColor.Length; c++)
		{
			clickTouchCounterBuy[c] = PlayerPrefs.GetInt("clickTouchCounterBuy" + c, clickTouchCounterBuy[c]);
		}
		for (int o = 0; o < outfits.Length; o++)
		{
			outfitCounterBuy[o] = PlayerPrefs.GetInt("outfitCounterBuy" + o, outfitCounterBuy[o]);
		}
		for (int a = 0; a < aurasTextures.Length; a++)
		{
			auraCounterBuy[a] = PlayerPrefs.GetInt("auraCounterBuy" + a, auraCounterBuy[a]);
		}

		// The saved slot is normally already owned, so no cost is charged. On a first run slot 0
		// is unowned, but its prestige requirement is 0 and its bonus is 0, so it is granted free
		// and marked owned.
		UpdateWeapon(weaponCounter);
		UpdateOrb(orbCounter);
		UpdateHat(hatCounter);
		UpdateClickTouch(clickTouchCounter);
		UpdateOutfit(outfitCounter);
		UpdateAura(auraCounter);
	}
	//---------------------Update Weapons-----------------------------------------------------
	public void UpdateWeapon(int xWeaponNumber)
	{
		// Only an unowned slot (flag 0) triggers a purchase. An owned slot is re-equipped, and any
		// other flag value does nothing.
		if (weaponCounterBuy[xWeaponNumber] == 0)
		{
			// Slots 4 to 6 cost gems. Slots 0 to 3 need prestige of at least index × 2 + index³;
			// for example, slot 3 needs 6 + 27 = 33. Prestige is only compared, never spent.
			if (xWeaponNumber >= 4 && xWeaponNumber <= 6)
			{
				//If Gems
				if (Money.Instance.gems >= WeaponPrice[xWeaponNumber - 4])
				{
					// Gems are deducted before the bonus is added and the item is equipped. On
					// insufficient gems nothing changes except the log line.
					Money.Instance.UpdateGems(-WeaponPrice[xWeaponNumber - 4]);
					//Calculate all Extra Damage
					allExtraDamage += CalculateValue(xWeaponNumber);
					PlayerPrefs.SetFloat("allExtraDamage", allExtraDamage);
					//SetUp
					SetWeapon(xWeaponNumber);
				}
				else
				{
					Debug.Log("No Gems!");
				}
			}
			else
			{
				//If Prestige
				if (PrestigeManager.Instance.prestige >= (xWeaponNumber * 2) + (xWeaponNumber * xWeaponNumber * xWeaponNumber))
				{
					//Calculate all Extra Damage
					allExtraDamage += CalculateValue(xWeaponNumber);
					PlayerPrefs.SetFloat("allExtraDamage", allExtraDamage);
					//SetUp
					SetWeapon(xWeaponNumber);
				}
				else
				{
					Debug.Log("Need Prestige!");
				}
			}
		}
		else if (weaponCounterBuy[xWeaponNumber] == 1)
		{
			// Already owned, so no payment is taken and no bonus is added again. This also lets
			// Start restore the equipped weapon.
			SetWeapon(xWeaponNumber);
		}
	}

	/// <summary>
	/// Shared final step for both the purchase and re-equip paths. The ownership flag is written
	/// only when it changes.
	/// </summary>
	void SetWeapon(int xWeaponNumber)
	{
		//set to 1 it 0. If 1 passed.
		if (weaponCounterBuy[xWeaponNumber] != 1)
		{
			weaponCounterBuy[xWeaponNumber] = 1;
			//Save
			PlayerPrefs.SetInt("weaponCounterBuy" + xWeaponNumber, weaponCounterBuy[xWeaponNumber]);
		}
		//Destroy if not null
		if (_tempWeaponObj != null)
		{
			// Removes the previously equipped weapon so that only one stays attached to the hand.
			Destroy(_tempWeaponObj.gameObject);
		}
		//Spawn instance
		GameObject weaponObj = Instantiate(weapons[xWeaponNumber], Vector3.zero, Quaternion.identity);
		// Spawns the instance at the origin first, then parents it and zeroes its local pose so it
		// sits exactly on the hand socket.
		weaponObj.transform.parent = handLeft.transform;
		weaponObj.transform.localPosition = Vector3.zero;
		weaponObj.transform.localRotation = Quaternion.identity;
		//Record in Temp var
		_tempWeaponObj = weaponObj;
		//Save
		PlayerPrefs.SetInt("weaponCounter", xWeaponNumber);
		//Update Text
		if (CustomizationUpgradesUI.Exists)
		{
			// The shop entry for this slot is relabelled only when the UI singleton exists, so
			// equipping at startup without the shop open still works.
			CustomizationUpgradesUI.Instance.tempHeroUISingleObjWeaponComp[xWeaponNumber].priceTxt.text = "Equip";
		}
	}
	//---------------------Update Orb-----------------------------------------------------
	public void UpdateOrb(int xOrbNumber)
	{
		if (orbCounterBuy[xOrbNumber] == 0)
		{
			// Same flow as weapons, with a prestige requirement of index × 3 + index³; for
			// example, slot 2 needs 6 + 8 = 14. The bonus goes to critical damage.
			if (xOrbNumber >= 4 && xOrbNumber <= 6)
			{
				//If Gems
				if (Money.Instance.gems >= orcPrice[xOrbNumber - 4])
				{
					Money.Instance.UpdateGems(-orcPrice[xOrbNumber - 4]);
					//Calculate critical damage
					criticalDamageOrc += CalculateValue(xOrbNumber);
					PlayerPrefs.SetFloat("criticalDamageOrc", criticalDamageOrc);
					//SetUp
					SetUpOrb(xOrbNumber);
				}
				else
				{
					Debug.Log("No Gems!");
				}
			}
			else
			{
				//If Prestige
				if (PrestigeManager.Instance.prestige >= (xOrbNumber * 3) + (xOrbNumber * xOrbNumber * xOrbNumber))
				{
					//Calculate critical damage
					criticalDamageOrc += CalculateValue(xOrbNumber);
					PlayerPrefs.SetFloat("criticalDamageOrc", criticalDamageOrc);
					//SetUp
					SetUpOrb(xOrbNumber);
				}
				else
				{
					Debug.Log("Need Prestige!");
				}
			}
		}
		else if (orbCounterBuy[xOrbNumber] == 1)
		{
			SetUpOrb(xOrbNumber);
		}
	}

	void SetUpOrb(int xOrbNumber)
	{
		//set to 1 it 0. If 1 passed.
		if (orbCounterBuy[xOrbNumber] != 1)
		{
			orbCounterBuy[xOrbNumber] = 1;
			//Save
			PlayerPrefs.SetInt("orbCounterBuy" + xOrbNumber, orbCounterBuy[xOrbNumber]);
		}

		//Destroy if not null
		if (_tempOrbObj != null)
		{
			// Destroys the old orb before spawning the new one, keeping a single orb in the right
			// hand.
			Destroy(_tempOrbObj.gameObject);
		}
		//Spawn instance
		GameObject orbObj = Instantiate(orbs[xOrbNumber], Vector3.zero, Quaternion.identity);
		orbObj.transform.parent = handRight.transform;
		orbObj.transform.localPosition = Vector3.zero;
		orbObj.transform.localRotation = Quaternion.identity;
		//Record in Temp var
		_tempOrbObj = orbObj;
		//Save
		PlayerPrefs.SetInt("orbCounter", xOrbNumber);
		//Update Text
		if (CustomizationUpgradesUI.Exists)
		{
			CustomizationUpgradesUI.Instance.tempHeroUISingleObjOrbComp[xOrbNumber].priceTxt.text = "Equip";
		}
	}
	//---------------------Update Hat-----------------------------------------------------
	public void UpdateHat(int xHatNumber)
	{
		if (hatCounterBuy[xHatNumber] == 0)
		{
			// Prestige requirement is index × 4 + index³; for example, slot 3 needs 12 + 27 = 39.
			if (xHatNumber >= 4 && xHatNumber <= 6)
			{
				//If Gems
				if (Money.Instance.gems >= hatPrice[xHatNumber - 4])
				{
					Money.Instance.UpdateGems(-hatPrice[xHatNumber - 4]);
					//Calculate extra coins
					extraCoinsHat += (int)(CalculateValue(xHatNumber) * 50);
					// The truncation above means slot 5 adds (int)(0.05 × 50) = (int)2.5 = 2
					// coins.
					PlayerPrefs.SetInt("extraCoinsHat", extraCoinsHat);
					//SetUp
					SetUpHat(xHatNumber);
				}
				else
				{
					Debug.Log("No Gems!");
				}
			}
			else
			{
				//If Prestige
				if (PrestigeManager.Instance.prestige >= (xHatNumber * 4) + (xHatNumber * xHatNumber * xHatNumber))
				{
					//Calculate extra coins
					extraCoinsHat += (int)(CalculateValue(xHatNumber) * 50);
					PlayerPrefs.SetInt("extraCoinsHat", extraCoinsHat);
					//SetUp
					SetUpHat(xHatNumber);
				}
				else
				{
					Debug.Log("Need Prestige!");
				}
			}
		}
		else if (hatCounterBuy[xHatNumber] == 1)
		{
			SetUpHat(xHatNumber);
		}
	}

	void SetUpHat(int xHatNumber)
	{
		//set to 1 it 0. If 1 passed.
		if (hatCounterBuy[xHatNumber] != 1)
		{
			hatCounterBuy[xHatNumber] = 1;
			//Save
			PlayerPrefs.SetInt("hatCounterBuy" + xHatNumber, hatCounterBuy[xHatNumber]);
		}

		//Destroy if not null
		if (_tempHatObj != null)
		{
			Destroy(_tempHatObj.gameObject);
		}
		//Spawn instance
		GameObject hatObj = Instantiate(hats[xHatNumber], Vector3.zero, Quaternion.identity);
		hatObj.transform.parent = head.transform;
		hatObj.transform.localPosition = Vector3.zero;
		hatObj.transform.localRotation = Quaternion.identity;
		//Record in Temp var
		_tempHatObj = hatObj;
		//Save
		PlayerPrefs.SetInt("hatCounter", xHatNumber);
		//Update Text
		if (CustomizationUpgradesUI.Exists)
		{
			CustomizationUpgradesUI.Instance.tempHeroUISingleObjHatComp[xHatNumber].priceTxt.text = "Equip";
		}
	}
	//---------------------Update Click Touch-----------------------------------------------------
	public void UpdateClickTouch(int xClickTouchNumber)
	{
		if (clickTouchCounterBuy[xClickTouchNumber] == 0)
		{
			// Prestige requirement is index × 5 + index³; for example, slot 1 needs 5 + 1 = 6.
			if (xClickTouchNumber >= 4 && xClickTouchNumber <= 6)
			{
				//If Gems
				if (Money.Instance.gems >= clickTouchPrice[xClickTouchNumber - 4])
				{
					Money.Instance.UpdateGems(-clickTouchPrice[xClickTouchNumber - 4]);
					//Calculate extra chest coins
					extraChestCoinsTouchClick += CalculateValue(xClickTouchNumber) * 10;
					PlayerPrefs.SetFloat("extraChestCoinsTouchClick", extraChestCoinsTouchClick);
					//SetUp
					SetupClickTouch(xClickTouchNumber);
				}
				else
				{
					Debug.Log("No Gems!");
				}
			}
			else
			{
				//If Prestige
				if (PrestigeManager.Instance.prestige >= (xClickTouchNumber * 5) + (xClickTouchNumber * xClickTouchNumber * xClickTouchNumber))
				{
					//Calculate extra chest coins
					extraChestCoinsTouchClick += CalculateValue(xClickTouchNumber) * 10;
					PlayerPrefs.SetFloat("extraChestCoinsTouchClick", extraChestCoinsTouchClick);
					//SetUp
					SetupClickTouch(xClickTouchNumber);
				}
				else
				{
					Debug.Log("Need Prestige!");
				}
			}
		}
		else if (clickTouchCounterBuy[xClickTouchNumber] == 1)
		{
			SetupClickTouch(xClickTouchNumber);
		}
	}

	void SetupClickTouch(int xClickTouchNumber)
	{
		//set to 1 it 0. If 1 passed.
		if (clickTouchCounterBuy[xClickTouchNumber] != 1)
		{
			clickTouchCounterBuy[xClickTouchNumber] = 1;
			//Save
			PlayerPrefs.SetInt("clickTouchCounterBuy" + xClickTouchNumber, clickTouchCounterBuy[xClickTouchNumber]);
		}
		// Equipping a click colour spawns nothing. It only hands the colour to TapDamage for later
		// tap effects.
		TapDamage.Instance.clickTouchColorPaint = clickTouchColor[xClickTouchNumber];
		//Save
		PlayerPrefs.SetInt("clickTouchCounter", xClickTouchNumber);

		//Update Text
		if (CustomizationUpgradesUI.Exists)
		{
			CustomizationUpgradesUI.Instance.tempHeroUISingleObjclickTouchComp[xClickTouchNumber].priceTxt.text = "Equip";
		}
	}
	//---------------------Update Outfit-----------------------------------------------------
	public void UpdateOutfit(int xOutfitNumber)
	{
		if (outfitCounterBuy[xOutfitNumber] == 0)
		{
			// Prestige requirement is index × 6 + index³; for example, slot 2 needs 12 + 8 = 20.
			// The bonus is added to tunderStrikeOutfit unscaled.
			if (xOutfitNumber >= 4 && xOutfitNumber <= 6)
			{
				//If Gems
				if (Money.Instance.gems >= outfitPrice[xOutfitNumber - 4])
				{
					Money.Instance.UpdateGems(-outfitPrice[xOutfitNumber - 4]);
					//Calculate thunder strike
					tunderStrikeOutfit += CalculateValue(xOutfitNumber);
					PlayerPrefs.SetFloat("tunderStrikeOutfit", tunderStrikeOutfit);
					//SetUp
					SetupOutfit(xOutfitNumber);
				}
				else
				{
					Debug.Log("No Gems!");
				}
			}
			else
			{
				//If Prestige
				if (PrestigeManager.Instance.prestige >= (xOutfitNumber * 6) + (xOutfitNumber * xOutfitNumber * xOutfitNumber))
				{
					//Calculate thunder strike
					tunderStrikeOutfit += CalculateValue(xOutfitNumber);
					PlayerPrefs.SetFloat("tunderStrikeOutfit", tunderStrikeOutfit);
					//SetUp
					SetupOutfit(xOutfitNumber);
				}
				else
				{
					Debug.Log("Need Prestige!");
				}
			}
		}
		else if (outfitCounterBuy[xOutfitNumber] == 1)
		{
			SetupOutfit(xOutfitNumber);
		}
	}

	void SetupOutfit(int xOutfitNumber)
	{
		//set to 1 it 0. If 1 passed.
		if (outfitCounterBuy[xOutfitNumber] != 1)
		{
			outfitCounterBuy[xOutfitNumber] = 1;
			//Save
			PlayerPrefs.SetInt("outfitCounterBuy" + xOutfitNumber, outfitCounterBuy[xOutfitNumber]);
		}
		// Swaps the main texture on the outfit renderer's material instead of replacing any
		// object.
		outfitRenderer.material.SetTexture("_MainTex", outfits[xOutfitNumber]);
		//Save
		PlayerPrefs.SetInt("outfitCounter", xOutfitNumber);

		//Update Text
		if (CustomizationUpgradesUI.Exists)
		{
			CustomizationUpgradesUI.Instance.tempHeroUISingleObjOutfitComp[xOutfitNumber].priceTxt.text = "Equip";
		}
	}
	//---------------------Update Aura-----------------------------------------------------
	public void UpdateAura(int xAuraNumber)
	{
		if (auraCounterBuy[xAuraNumber] == 0)
		{
			// Prestige requirement is index × 7 + index³; for example, slot 3 needs 21 + 27 = 48.
			// The bonus is added to tapDamageAura unscaled.
			if (xAuraNumber >= 4 && xAuraNumber <= 6)
			{
				//If Gems
				if (Money.Instance.gems >= auraPrice[xAuraNumber - 4])
				{
					Money.Instance.UpdateGems(-auraPrice[xAuraNumber - 4]);
					//Calculate tap damage
					tapDamageAura += CalculateValue(xAuraNumber);
					PlayerPrefs.SetFloat("tapDamageAura", tapDamageAura);
					//SetUp
					SetAura(xAuraNumber);
				}
				else
				{
					Debug.Log("No Gems!");
				}
			}
			else
			{
				//If Prestige
				if (PrestigeManager.Instance.prestige >= (xAuraNumber * 7) + (xAuraNumber * xAuraNumber * xAuraNumber))
				{
					//Calculate tap damage
					tapDamageAura += CalculateValue(xAuraNumber);
					PlayerPrefs.SetFloat("tapDamageAura", tapDamageAura);
					//SetUp
					SetAura(xAuraNumber);
				}
				else
				{
					Debug.Log("Need Prestige!");
				}
			}
		}
		else if (auraCounterBuy[xAuraNumber] == 1)
		{
			SetAura(xAuraNumber);
		}
	}

	void SetAura(int _aura)
	{
		//set to 1 it 0. If 1 passed.
		if (auraCounterBuy[_aura] != 1)
		{
			auraCounterBuy[_aura] = 1;
			//Save
			PlayerPrefs.SetInt("auraCounterBuy" + _aura, auraCounterBuy[_aura]);
		}
		// The aura is shown by changing the projector material's _ZodiacTex texture to the chosen
		// slot's image.
		auraProjector.material.SetTexture("_ZodiacTex", aurasTextures[_aura]);
		//Save
		PlayerPrefs.SetInt("auraCounter", _aura);

		//Update Text
		if (CustomizationUpgradesUI.Exists)
		{
			CustomizationUpgradesUI.Instance.tempHeroUISingleObjAuraComp[_aura].priceTxt.text = "Equip";
		}
	}

	/// <summary>
	/// Returns index × 0.01 for indices 0 to 6 (0 gives 0, 6 gives 0.06) and 0 for any other index.
	/// All six item kinds share it.
	/// </summary>
	float CalculateValue(int xItemNumber)
	{
		float value = 0;
		switch (xItemNumber)
		{
			// Slot 0 adds nothing, so the default item granted on a first run leaves every bonus
			// at zero.
			case 0:
				break;
			case 1:
				value += 0.01f;
				break;
			case 2:
				value += 0.02f;
				break;
			case 3:
				value += 0.03f;
				break;
			case 4:
				value += 0.04f;
				break;
			case 5:
				value += 0.05f;
				break;
			case 6:
				value += 0.06f;
				break;
		}
		return value;
	}


}
