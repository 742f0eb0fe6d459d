/*
 * Keeps four background pieces in fixed slots and swaps one of them at each stage change. Start
 * spawns one prefab per slot, picked at random from the set that matches Enemy's stage counter,
 * and fills myObjsBackgrounds in slot order. UpdateLevelbg, which GameManager starts at each new
 * stage, walks the slots as a ring and replaces the background in the next one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRINOFEN;

public class LevelManager : Singleton<LevelManager>
{
    public GameObject[] levelBackgrounds;
    public GameObject[] levelBackgroundsLevel_02;
    public GameObject[] levelBackgroundsLevel_03;
    public GameObject[] levelBackgroundsSlots;

    /// <summary>
    /// Index i holds the piece standing in slot i; UpdateLevelbg relies on all four entries being
    /// added before it first runs.
    /// </summary>
    public List<GameObject> myObjsBackgrounds = new List<GameObject>();

    /// <summary>
    /// Ring index of the slot replaced last, kept between 0 and 3.
    /// </summary>
    int cameraPosCounter;

    int bgCounterFalse;

    GameObject[] tempObjs;
    GameObject backgroundPrefab, background;

    void Start()
    {

        StartCoroutine("UpdateLevelBackGround");
    }

    public IEnumerator UpdateLevelbg()
    {
        yield return new WaitForSeconds(2.0f);
        // The index advances before use: from 0, the first call replaces slot 1, and after slot 3
        // it wraps back to slot 0.
        cameraPosCounter++;
        if (cameraPosCounter > 3)
        {
            cameraPosCounter = 0;
        }
        Destroy(myObjsBackgrounds[cameraPosCounter].gameObject);

        // Destroy takes effect at the end of the frame, so the replacement is spawned only after
        // that point.
        yield return new WaitForEndOfFrame();

        // If the stage counter is outside 1 to 3, no case matches and the previous prefab is
        // spawned again.
        switch (Enemy.Instance.enemyLevelStage_counter)
        {
            case 1:
                backgroundPrefab = levelBackgrounds[GetRandomBackground()];
                break;
            case 2:
                backgroundPrefab = levelBackgroundsLevel_02[GetRandomBackground()];
                break;
            case 3:
                backgroundPrefab = levelBackgroundsLevel_03[GetRandomBackground()];
                break;
        }

        background = Instantiate(backgroundPrefab, levelBackgroundsSlots[cameraPosCounter].transform.position, levelBackgroundsSlots[cameraPosCounter].transform.rotation);

        myObjsBackgrounds[cameraPosCounter] = background;
        yield return null;
    }

    /// <summary>
    /// Draws an index within the length of the set that matches the stage counter, so the caller
    /// must index that same set; for any other counter it returns 1.
    /// </summary>
    int GetRandomBackground()
    {
        int index = 1;

        switch (Enemy.Instance.enemyLevelStage_counter)
        {
            case 1:
                index = Random.Range(0, levelBackgrounds.Length);
                break;
            case 2:
                index = Random.Range(0, levelBackgroundsLevel_02.Length);
                break;
            case 3:
                index = Random.Range(0, levelBackgroundsLevel_03.Length);
                break;
        }

        return index;

    }

    IEnumerator UpdateLevelBackGround()
    {
        for (int i = 0; i < 4; i++)
        {
            // Unlike UpdateLevelbg, any other counter falls back to the first set, at the index 1
            // that GetRandomBackground returns.
            switch (Enemy.Instance.enemyLevelStage_counter)
            {
                default:
                    backgroundPrefab = levelBackgrounds[GetRandomBackground()];
                    break;

                case 1:
                    backgroundPrefab = levelBackgrounds[GetRandomBackground()];
                    break;
                case 2:
                    backgroundPrefab = levelBackgroundsLevel_02[GetRandomBackground()];
                    break;
                case 3:
                    backgroundPrefab = levelBackgroundsLevel_03[GetRandomBackground()];
                    break;
            }

            background = Instantiate(backgroundPrefab, levelBackgroundsSlots[i].transform.position, levelBackgroundsSlots[i].transform.rotation);

            myObjsBackgrounds.Add(background);
            // The spawns are spaced 0.2 s apart.
            yield return new WaitForSeconds(0.2f);


        }
    }
}
