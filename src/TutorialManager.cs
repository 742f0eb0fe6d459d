/*
 * Runs the scripted tutorials: a guide character parented to the camera, an arrow, and mouth
 * textures swapped while voice clips play. StartTutorial plays the intro with a camera pan, then
 * sets Tut_2_Sample, which starts HeroUpgradeTutorial. That tutorial waits for coins, flies the
 * character in and steers the arrow through three steps, polling HeroUpgradesUI.Exists and
 * tutorialState to advance. FailToKillBossTutorialContextual shows a boss hint and records it in
 * the "ContextualBoss" pref, and StopElfTalkOnButtonTap can cut that hint short. All of these
 * share _elfTemp, arrowObjTemp and materialToChange, and several coroutines are started by name so
 * they can be stopped by name.
 */
using System.Collections;
using UnityEngine;

public class TutorialManager : PRINOFEN.Singleton<TutorialManager>
{
	public enum TutorialState
	{
		Tut_1_Sample,
		Tut_2_Sample,
		Tut_3_Sample
	}

	public TutorialState tutorialState;

	/// <summary>
	/// Loaded once in Start: true when the "ContextualBoss" pref is nonzero.
	/// </summary>
	public bool isBossContextualTutorial;

	public bool isTutorialFirstTime;

	/// <summary>
	/// Mouth textures swapped onto the character's material; dwarf02 is the one left showing after
	/// talking ends.
	/// </summary>
	public Texture dwarf00;

	public Texture dwarf01;

	public Texture dwarf02;

	public Transform defaultTarget;

	/// <summary>
	/// Indices 0 to 3 are read here, and 0 to 2 from arrowTargets. elfTargets[3] is where a
	/// cut-short hint sends the character.
	/// </summary>
	public Transform[] elfTargets;

	public Transform[] arrowTargets;

	public GameObject cameraTarget;

	public GameObject arrowObj;

	public GameObject arrowObjHero;

	public GameObject tutorialElf;

	public Animator animatorCom;

	/// <summary>
	/// Instance material of the current character's first child Renderer, replaced on each
	/// InstantiateElf.
	/// </summary>
	private Material materialToChange;

	private GameObject arrowObjTemp;

	private GameObject _elfTemp;

	private Money moneyInstance;

	private SoundManager soundManagerInstance;

	public void UpdateTutState(TutorialState state)
	{
		tutorialState = state;
		switch (tutorialState)
		{
		case TutorialState.Tut_1_Sample:
			break;
		case TutorialState.Tut_2_Sample:
			// Tut_3_Sample only changes the field, which the running tutorial loops poll in order
			// to advance.
			StartCoroutine("HeroUpgradeTutorial");
			break;
		}
	}

	private void Start()
	{
		if (cameraTarget == null)
		{
			// With no target assigned, the camera shake object is the one panned.
			cameraTarget = CameraShake.Instance.gameObject;
		}
		CheckContextual();
		moneyInstance = Money.Instance;
		soundManagerInstance = SoundManager.Instance;
	}

	private void CheckContextual()
	{
		int contextualBoss = PlayerPrefs.GetInt("ContextualBoss", 0);
		if (contextualBoss == 0)
		{
			isBossContextualTutorial = false;
		}
		else
		{
			isBossContextualTutorial = true;
		}
	}

	private void InstantiateElf()
	{
		_elfTemp = Object.Instantiate(tutorialElf, Vector3.zero, Quaternion.identity);
		_elfTemp.transform.parent = Camera.main.transform;
		// In camera space: half a unit down and 3 units ahead, then turned to face the camera.
		_elfTemp.transform.localPosition = Vector3.down / 2f + Vector3.forward * 3f;
		_elfTemp.transform.LookAt(Camera.main.transform);
		materialToChange = _elfTemp.GetComponentInChildren<Renderer>().material;
	}

	private void InstantiateArrow()
	{
		arrowObjTemp = Object.Instantiate(arrowObj, arrowTargets[0].position, Quaternion.identity);
	}

	private IEnumerator StopTalkElf(PRINOFEN.Sound sound)
	{
		// Stops the mouth loop when the clip's length has passed, leaving dwarf02 on the material.
		yield return new WaitForSeconds(sound.clip.length);
		StopCoroutine("UpdateMouthTexture");
		materialToChange.SetTexture("_MainTex", dwarf02);
	}

	public IEnumerator StartTutorial()
	{
		InstantiateElf();
		// MoveTutorialDwarfLeft sets this flag back to true when the character leaves.
		moneyInstance.animParameterSetterCom.Value = false;
		isTutorialFirstTime = true;
		UpdateTutState(TutorialState.Tut_1_Sample);
		StartCoroutine("IntroCameraPan");
		yield return new WaitForSeconds(1.5f);
		StartCoroutine("UpdateMouthTexture");
		soundManagerInstance.introMessageSound.Play();
		// Switches to Tut_2_Sample 2.5 s before the intro clip ends; the talking stops 2.5 s
		// later.
		yield return new WaitForSeconds(soundManagerInstance.introMessageSound.clip.length - 2.5f);
		isTutorialFirstTime = false;
		UpdateTutState(TutorialState.Tut_2_Sample);
		yield return new WaitForSeconds(2.5f);
		StopCoroutine("UpdateMouthTexture");
		materialToChange.SetTexture("_MainTex", dwarf02);
		StartCoroutine("MoveTutorialDwarfLeft");
		yield return new WaitForSeconds(5f);
		Object.Destroy(_elfTemp.gameObject);
	}

	private IEnumerator HeroUpgradeTutorial()
	{
		// Holds until at least 30 coins are held, the current enemy is not a boss and the intro has
		// destroyed its character (a character with no arrow is the intro's).
		while (moneyInstance.coins < 30 || Enemy.Instance.isBoss || (_elfTemp != null && arrowObjTemp == null))
		{
			yield return null;
		}
		TapDamage.Instance.isNewEnemy = true;
		yield return new WaitForEndOfFrame();
		// After a self-restart both the arrow and the character still exist, so they are moved
		// back rather than created again.
		if (arrowObjTemp == null)
		{
			InstantiateArrow();
		}
		else
		{
			arrowObjTemp.transform.position = arrowTargets[0].position;
		}
		if (_elfTemp == null)
		{
			InstantiateElf();
		}
		arrowObjTemp.transform.parent = Camera.main.transform;
		arrowObjTemp.transform.rotation = arrowTargets[0].rotation;
		// Starts 8 units above and 3 ahead of the first target, then falls in.
		_elfTemp.transform.position = elfTargets[0].position + Vector3.up * 8f + Vector3.forward * 3f;
		// Both heights are local to the camera; the loop ends within 0.2 of the target's height,
		// with a sideways drift each frame.
		while (_elfTemp.transform.localPosition.y - 0.2f > elfTargets[0].localPosition.y)
		{
			yield return null;
			_elfTemp.transform.position = Vector3.Lerp(_elfTemp.transform.position, elfTargets[0].position, Time.deltaTime * 4.5f);
			_elfTemp.transform.Translate(Vector3.right * Time.deltaTime * 5f);
			_elfTemp.transform.LookAt(Camera.main.transform);
		}
		StartCoroutine("UpdateMouthTexture");
		soundManagerInstance.upgradeHeroSound.Play();
		StartCoroutine(StopTalkElf(soundManagerInstance.upgradeHeroSound));
		// Holds until the hero upgrade UI appears.
		bool waiting = true;
		while (waiting)
		{
			if (HeroUpgradesUI.Exists)
			{
				waiting = false;
			}
			yield return null;
		}
		arrowObjTemp.transform.rotation = arrowTargets[1].rotation;
		// Step two follows target 1 while the UI stays open and the state is still Tut_2_Sample.
		while (tutorialState == TutorialState.Tut_2_Sample && HeroUpgradesUI.Exists)
		{
			_elfTemp.transform.position = Vector3.Lerp(_elfTemp.transform.position, elfTargets[1].position, Time.deltaTime * 3f);
			_elfTemp.transform.LookAt(Camera.main.transform);
			arrowObjTemp.transform.position = Vector3.Lerp(arrowObjTemp.transform.position, arrowTargets[1].position, Time.deltaTime * 5f);
			arrowObjTemp.transform.rotation = Quaternion.Lerp(arrowObjTemp.transform.rotation, arrowTargets[1].rotation, Time.deltaTime * 3f);
			yield return null;
		}
		waiting = true;
		arrowObjTemp.transform.rotation = arrowTargets[2].rotation;
		// If the UI closes before the state reaches Tut_3_Sample, the coroutine restarts itself by
		// name from the coin wait, which then depends only on coins and the boss.
		while (waiting)
		{
			if (HeroUpgradesUI.Exists)
			{
				_elfTemp.transform.LookAt(Camera.main.transform);
				_elfTemp.transform.position = Vector3.Lerp(_elfTemp.transform.position, elfTargets[2].position, Time.deltaTime * 3f);
				arrowObjTemp.transform.position = Vector3.Lerp(arrowObjTemp.transform.position, arrowTargets[2].position, Time.deltaTime * 5f);
				arrowObjTemp.transform.rotation = Quaternion.Lerp(arrowObjTemp.transform.rotation, arrowTargets[2].rotation, Time.deltaTime * 3f);
			}
			else if (tutorialState == TutorialState.Tut_3_Sample)
			{
				waiting = false;
			}
			else
			{
				StopCoroutine("HeroUpgradeTutorial");
				StartCoroutine("HeroUpgradeTutorial");
			}
			yield return null;
		}
		// The info step lasts at most 7 s of frame time, or less if the state leaves Tut_3_Sample.
		float tempInfoTime = 0f;
		// Stopped before restarting, so only one mouth loop swaps textures.
		StopCoroutine("UpdateMouthTexture");
		StartCoroutine("UpdateMouthTexture");
		soundManagerInstance.infoAboutHeroSound.Play();
		StartCoroutine(StopTalkElf(soundManagerInstance.infoAboutHeroSound));
		GameObject arrowObjHeroTemp = Object.Instantiate(arrowObjHero, arrowObjHero.transform.position, Quaternion.identity);
		while (tutorialState == TutorialState.Tut_3_Sample && tempInfoTime < 7f)
		{
			// Goal: 1.65 above the hero arrow, moved halfway toward the camera. With the arrow at
			// (0,0,10) and the camera at (0,1,0) this is (0,1.65,10) - (0,-0.5,5) = (0,2.15,5).
			_elfTemp.transform.position = Vector3.Lerp(_elfTemp.transform.position, arrowObjHero.transform.position + Vector3.up * 1.65f - (arrowObjHero.transform.position - Camera.main.transform.position) / 2f, Time.deltaTime);
			_elfTemp.transform.LookAt(Camera.main.transform);
			arrowObjTemp.transform.position = Vector3.Lerp(arrowObjTemp.transform.position, defaultTarget.position, Time.deltaTime);
			tempInfoTime += Time.deltaTime;
			yield return null;
		}
		Object.Destroy(arrowObjTemp.gameObject);
		StartCoroutine("MoveTutorialDwarfLeft");
		yield return new WaitForSeconds(5f);
		Object.Destroy(arrowObjHeroTemp.gameObject);
		Object.Destroy(_elfTemp.gameObject);
	}

	/// <summary>
	/// Always creates a new character and arrow, dropping the character from 8 units up and 5 ahead
	/// of elfTargets[2].
	/// </summary>
	public IEnumerator FailToKillBossTutorialContextual()
	{
		InstantiateElf();
		InstantiateArrow();
		_elfTemp.transform.position = elfTargets[2].position + Vector3.up * 8f + Vector3.forward * 5f;
		while (Vector3.Distance(_elfTemp.transform.position, elfTargets[2].position) > 0.05f)
		{
			_elfTemp.transform.position = Vector3.Lerp(_elfTemp.transform.position, elfTargets[2].position, Time.deltaTime * 3f);
			_elfTemp.transform.LookAt(Camera.main.transform);
			arrowObjTemp.transform.position = Vector3.Lerp(arrowObjTemp.transform.position, arrowTargets[2].position, Time.deltaTime * 5f);
			arrowObjTemp.transform.rotation = Quaternion.Lerp(arrowObjTemp.transform.rotation, arrowTargets[2].rotation, Time.deltaTime * 3f);
			yield return null;
		}
		StartCoroutine("UpdateMouthTexture");
		soundManagerInstance.BossFailSound.Play();
		StartCoroutine(StopTalkElf(soundManagerInstance.BossFailSound));
		// The character leaves 1 s after the clip ends and both objects are destroyed 5 s later.
		yield return new WaitForSeconds(soundManagerInstance.BossFailSound.clip.length + 1f);
		StartCoroutine(MoveTutorialDwarfLeft());
		yield return new WaitForSeconds(5f);
		if (_elfTemp)
		{
			Object.Destroy(_elfTemp.gameObject);
			Debug.Log("destroyed here");
		}
		if (arrowObjTemp)
		{
			Object.Destroy(arrowObjTemp.gameObject);
		}
		// Written only here at the end; StopElfTalkOnButtonTap writes it early when the hint is
		// cut short.
		PlayerPrefs.SetInt("ContextualBoss", 1);
	}

	/// <summary>
	/// Cuts the boss hint short but still sets the flag, so the hint does not come back. Only while
	/// the hint runs: started, and not yet stored as done.
	/// </summary>
	public IEnumerator StopElfTalkOnButtonTap()
	{
		if (!isBossContextualTutorial || PlayerPrefs.GetInt("ContextualBoss", 0) != 0)
		{
			yield break;
		}
		PlayerPrefs.SetInt("ContextualBoss", 1);
		// StopCoroutine with a name halts only an instance that was started by that name.
		StopCoroutine("FailToKillBossTutorialContextual");
		if (_elfTemp)
		{
			// Eases the character to elfTargets[3] and the arrow to defaultTarget until the
			// character is within 0.05 of its target.
			while (Vector3.Distance(_elfTemp.transform.position, elfTargets[3].position) > 0.05f)
			{
				_elfTemp.transform.position = Vector3.Lerp(_elfTemp.transform.position, elfTargets[3].position, Time.deltaTime);
				_elfTemp.transform.LookAt(Camera.main.transform);
				arrowObjTemp.transform.position = Vector3.Lerp(arrowObjTemp.transform.position, defaultTarget.position, Time.deltaTime);
				yield return null;
			}
			yield return new WaitForSeconds(4f);
			StartCoroutine(MoveTutorialDwarfLeft());
			yield return new WaitForSeconds(3f);
			Object.Destroy(_elfTemp.gameObject);
		}
		// The arrow is destroyed even when the character is already gone.
		if (arrowObjTemp)
		{
			Object.Destroy(arrowObjTemp.gameObject);
		}
		yield return null;
	}

	private IEnumerator IntroCameraPan()
	{
		// Eases toward (0,1,0) at deltaTime * 0.15 until the height is at most 1.9, then snaps the
		// rotation. It needs _elfTemp, which StartTutorial creates first.
		while (cameraTarget.transform.position.y > 1.9f)
		{
			yield return null;
			cameraTarget.transform.position = Vector3.Lerp(cameraTarget.transform.position, Vector3.up, Time.deltaTime * 0.15f);
			cameraTarget.transform.rotation = Quaternion.Lerp(cameraTarget.transform.rotation, Quaternion.identity, Time.deltaTime * 0.25f);
			_elfTemp.transform.Translate(Vector3.right * Time.deltaTime * 0.075f);
			_elfTemp.transform.Rotate(Vector3.down * Time.deltaTime * 1.15f);
		}
		cameraTarget.transform.rotation = Quaternion.identity;
	}

	private IEnumerator MoveTutorialDwarfLeft()
	{
		// After 1 s this opens the side menu and sets the money animation flag.
		animatorCom.SetTrigger("RunFly");
		yield return new WaitForSeconds(1f);
		moneyInstance.OpenSideMenu();
		moneyInstance.animParameterSetterCom.Value = true;
		soundManagerInstance.playerWooshSword00.Play();
		float timeTempToDestroy = 0f;
		// Eases the character to defaultTarget for up to 3 s of frame time, stopping early if the
		// character is destroyed.
		while (timeTempToDestroy < 3f)
		{
			yield return null;
			if (_elfTemp)
			{
				timeTempToDestroy += Time.deltaTime;
				_elfTemp.transform.position = Vector3.Lerp(_elfTemp.transform.position, defaultTarget.position, Time.deltaTime * 3f);
				continue;
			}
			break;
		}
	}

	private IEnumerator UpdateMouthTexture()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			// The upper bound of the integer Random.Range is exclusive, so the result is 0, 1 or
			// 2. A texture is picked every 0.1 s until the loop is stopped by name.
			switch (Random.Range(0, 3))
			{
			case 0:
				materialToChange.SetTexture("_MainTex", dwarf00);
				break;
			case 1:
				materialToChange.SetTexture("_MainTex", dwarf01);
				break;
			case 2:
				materialToChange.SetTexture("_MainTex", dwarf02);
				break;
			}
		}
	}
}
