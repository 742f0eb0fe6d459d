/*
 * Builds the list of hero upgrade rows. Each row is instantiated from a prefab under a shared
 * parent. The matching Fighter receives that row's button, texts, progress bar, image and skill
 * icons, so it can draw and upgrade itself. Start builds rows for heroes already unlocked.
 * UnlockNextHeroFunc adds one row per newly unlocked hero and may slide the list. Each row's
 * button routes clicks back to its fighter by index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using PRINOFEN;

public class HeroUpgradesUI : Singleton<HeroUpgradesUI> 
{
	public GameObject heroUIObj;
	public GameObject targetParent;
	public Sprite TimerIcon;
	public Sprite[] startOnBar;
	public Sprite[] heroProfile;

	/// <summary>
	/// These three fields hold the row being set up and its fighter; every row built by Start or
	/// UnlockNextHeroFunc overwrites them, so they only describe the most recent row.
	/// </summary>
	GameObject tempObj;
	public Fighter tempFighterComp;
	public HeroUISingleObj tempHeroUISingleObjComp;

	private Color canBuyColor = Color.white;
	private Color canNotBuyColor = new Color(105f/255f, 76f/255f, 0f, 1f);

	/// <summary>
	/// Parent's local x captured when a slide starts; MoveScrollBar aims 600 units left of it.
	/// </summary>
	private float _tempRecXpos;

	// Use this for initialization
	IEnumerator Start () 
	{

		// Waits one frame before reading FighterManager and Money.
		yield return null;
		for(int x=0;x<FighterManager.Instance.unlockedHeroCounter;x++)
		{
			// Ends the whole coroutine once x passes the fighter array: with 3 fighters and a
			// count of 5, rows are built for x = 0, 1 and 2, and the loop stops at x = 3.
			if(x >  FighterManager.Instance.fighter.Length -1)//if no more items in Fighters
			{
				yield break;
			}
			
			
			tempObj = Instantiate(heroUIObj,targetParent.transform.position,targetParent.transform.rotation);
			tempObj.transform.parent = targetParent.transform;
			tempObj.transform.localScale = Vector3.one;
			yield return new WaitForEndOfFrame();
			tempFighterComp = FighterManager.Instance.fighter[x].GetComponent<Fighter>();
			tempHeroUISingleObjComp = tempObj.GetComponent<HeroUISingleObj>();
			// Profile sprites pair with fighter indexes; a hero beyond the sprite array reuses the
			// first sprite, so heroProfile needs at least one entry.
			if(x < heroProfile.Length)
			{
				tempHeroUISingleObjComp.mainImage.sprite = heroProfile[x];
			}
			else
			{
				tempHeroUISingleObjComp.mainImage.sprite = heroProfile[0];
			}

			if(tempFighterComp.isActiveAndEnabled)
			{
				tempHeroUISingleObjComp.mainImage.color = new Color(1,1,1,1);
			}
			else
			{
				tempHeroUISingleObjComp.mainImage.color = new Color(1,1,1,0.5f);
			}

			tempFighterComp.upgradeBtn = tempHeroUISingleObjComp.upgradeBtn;
			tempFighterComp.nameText = tempHeroUISingleObjComp.nameTxt;
			tempFighterComp.damageText = tempHeroUISingleObjComp.dpsTxt;
			tempFighterComp.levelText = tempHeroUISingleObjComp.levelTxt;
			tempFighterComp.nextDamageText = tempHeroUISingleObjComp.nextDps;
			tempFighterComp.heroUpgradesPriceText = tempHeroUISingleObjComp.priceTxt;
			tempFighterComp.levelProgressBarObj = tempHeroUISingleObjComp.progressBarObj;
			tempFighterComp.heroProfileImage = tempHeroUISingleObjComp.mainImage;

			// PrintInfo runs after the text, bar and image references are assigned, so it writes
			// into this row; the skill icon arrays are handed over only afterwards.
			tempFighterComp.PrintInfo();

			tempFighterComp.heroSkillsIcons = tempHeroUISingleObjComp.heroSkills;
			tempFighterComp.heroSkillsBigIcons = tempHeroUISingleObjComp.heroBigSkills;

			
			// The comparison is strict: with 100 coins and a price of 100 the button gets
			// canNotBuyColor.
			if(Money.Instance.coins > tempFighterComp.upgradePrice)
			{
				//set button color
				tempHeroUISingleObjComp.upgradeBtn.image.color = canBuyColor;
			}
			else
			{
				//set button color
				tempHeroUISingleObjComp.upgradeBtn.image.color = canNotBuyColor;
			}

			tempHeroUISingleObjComp.fighterComponentScript = tempFighterComp;

			//add Listeners
			buttonSetup(tempHeroUISingleObjComp.upgradeBtn,x);

			// The first heroRealLevelIconCont icons, small and big, are lit and the rest faded:
			// with 5 icons and a count of 2, icons 0 and 1 get alpha 1 and icons 2 to 4 get 0.2.
			// heroBigSkills is indexed by heroSkills' length, so it must be at least as long.
			for(int _count=0;_count<tempHeroUISingleObjComp.heroSkills.Length;_count++)
			{
				if(_count < tempFighterComp.heroRealLevelIconCont)
				{
					tempHeroUISingleObjComp.heroSkills[_count].color = new Color(1,1,1,1);
					tempHeroUISingleObjComp.heroBigSkills[_count].color = new Color(1,1,1,1);
				}
				else
				{
					tempHeroUISingleObjComp.heroSkills[_count].color = new Color(1,1,1,0.2f);
					tempHeroUISingleObjComp.heroBigSkills[_count].color = new Color(1,1,1,0.2f);
				}
			}

		}


	}

	public void UnlockNextHeroFunc()
	{
		// The counter is expected to already include the new hero, whose fighter sits at index
		// counter - 1; this returns only when that index would lie past the array.
		if(FighterManager.Instance.unlockedHeroCounter > FighterManager.Instance.fighter.Length)
		{
			return;
		}

		//creation additional hero UI container and equipment it
		tempObj = Instantiate(heroUIObj,targetParent.transform.position,targetParent.transform.rotation);
		tempObj.transform.parent = targetParent.transform;
		tempObj.transform.localScale = Vector3.one;
		tempFighterComp = FighterManager.Instance.fighter[FighterManager.Instance.unlockedHeroCounter-1].GetComponent<Fighter>();
		tempHeroUISingleObjComp = tempObj.GetComponent<HeroUISingleObj>();

		//new hero corresponding image
		if(FighterManager.Instance.unlockedHeroCounter <= heroProfile.Length)
		{
			// With a counter of 3 and at least 3 sprites this picks heroProfile[2], the same
			// pairing Start uses for index 2.
			tempHeroUISingleObjComp.mainImage.sprite = heroProfile[FighterManager.Instance.unlockedHeroCounter-1];
		}
		else
		{
			tempHeroUISingleObjComp.mainImage.sprite = heroProfile[0];
		}

		//temp net comp is active? So make image light if yes
		if(tempFighterComp.isActiveAndEnabled)
		{
			tempHeroUISingleObjComp.mainImage.color = new Color(1,1,1,1);
		}
		else
		{
			tempHeroUISingleObjComp.mainImage.color = new Color(1,1,1,0.5f);
		}

		//add info into the new fighter's script to equipment the UI
		tempFighterComp.upgradeBtn = tempHeroUISingleObjComp.upgradeBtn;
		tempFighterComp.nameText = tempHeroUISingleObjComp.nameTxt;
		tempFighterComp.damageText = tempHeroUISingleObjComp.dpsTxt;
		tempFighterComp.levelText = tempHeroUISingleObjComp.levelTxt;
		tempFighterComp.nextDamageText = tempHeroUISingleObjComp.nextDps;
		tempFighterComp.heroUpgradesPriceText = tempHeroUISingleObjComp.priceTxt;
		tempFighterComp.levelProgressBarObj = tempHeroUISingleObjComp.progressBarObj;
		tempFighterComp.heroProfileImage = tempHeroUISingleObjComp.mainImage;
		
		tempFighterComp.PrintInfo();

		tempFighterComp.heroSkillsIcons = tempHeroUISingleObjComp.heroSkills;
		tempFighterComp.heroSkillsBigIcons = tempHeroUISingleObjComp.heroBigSkills;

		// Only the small skill icons are tinted here, by the same lit-or-faded rule as Start.
		for(int _count=0;_count<tempHeroUISingleObjComp.heroSkills.Length;_count++)
		{
			if(_count < tempFighterComp.heroRealLevelIconCont)
			{
				tempHeroUISingleObjComp.heroSkills[_count].color = new Color(1,1,1,1);
			}
			else
			{
				tempHeroUISingleObjComp.heroSkills[_count].color = new Color(1,1,1,0.2f);
			}
		}
		
		if(Money.Instance.coins > tempFighterComp.upgradePrice)
		{
			//set button color
			tempHeroUISingleObjComp.upgradeBtn.image.color = canBuyColor;
		}
		else
		{
			//set button color
			tempHeroUISingleObjComp.upgradeBtn.image.color = canNotBuyColor;
		}
		
		tempHeroUISingleObjComp.fighterComponentScript = tempFighterComp;
		
		//add Listeners
		buttonSetup(tempHeroUISingleObjComp.upgradeBtn,FighterManager.Instance.unlockedHeroCounter-1);



		//stimulate scroll view
		if(FighterManager.Instance.unlockedHeroCounter > 4)
		{
			StartCoroutine(MoveScrollBar());
		}
	}

	IEnumerator MoveScrollBar()
	{
		_tempRecXpos = targetParent.transform.localPosition.x;
		// Each frame moves a Time.deltaTime * 2 fraction of the way toward start - 600. Lerp only
		// approaches its target, so the loop exits at start - 598 and the last line snaps to start
		// - 600. From x = 0 it exits once x reaches -598 and ends at -600.
		while(targetParent.transform.localPosition.x > (_tempRecXpos - 598 ))
		{
			print( targetParent.transform.localPosition.x + " targetParent.transform.localPosition.x,,,  _tempRecXpos -1198f = " + (_tempRecXpos - 1198f) );
			yield return null;
			targetParent.transform.localPosition = Vector3.Lerp(targetParent.transform.localPosition,new Vector3(_tempRecXpos - 600, targetParent.transform.localPosition.y, targetParent.transform.localPosition.z),Time.deltaTime*2);
		}
		targetParent.transform.localPosition = new Vector3(_tempRecXpos - 600,targetParent.transform.localPosition.y,targetParent.transform.localPosition.z);
	}

	void buttonSetup(Button button,int index)
	{
		// Clearing first keeps a single listener even if the same button is set up again.
		button.onClick.RemoveAllListeners();
		// Each call captures its own index, so every button upgrades its own fighter index.
		button.onClick.AddListener(() => {
			handleButton(button,index);
		});
	}
	void handleButton(Button b,int index)
	{
		// The fighter is looked up by index at click time, from whatever occupies that slot of
		// FighterManager.fighter then.
		FighterManager.Instance.fighter[index].GetComponent<Fighter>().UpgradeLevel();
	}

}
