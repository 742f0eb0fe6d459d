/*
 * Holds app-wide sound and music switches and saves or restores session state around quit and
 * focus changes. Quitting or losing focus raises the save event, then stores the quit time and the
 * running play time in PlayerPrefs. Awake and regaining focus restart a delayed load, which
 * restores play time, grants up to five comeback rewards for the time away, raises the load event
 * and later sets the leaderboard live token.
 */
using System;
using System.Collections;
using UnityEngine;

public class GlobalVars : PRINOFEN.Singleton<GlobalVars>
{
    public static GlobalVars instance = null;
    public float totalPlayTime = 0f;
    [HideInInspector]
    public float totalSeconds;
    /// <summary>
    /// Time away is divided by this and truncated: 1,900 seconds away grants 3 rewards, and 3,000
    /// seconds or more gives the cap of 5.
    /// </summary>
    private float secondsPerChest = 600.0f; //600 * 5 = 3000sec.aprox//50 mins
    // The session time already counted in totalPlayTime, as of the last save.
    private float savedPlayTime;



    public delegate void SaveSkillTimesAction();
    public static event SaveSkillTimesAction OnSaveSkillTimesAction;
    public static event SaveSkillTimesAction OnLoadSkillTimeAction;

    bool _soundOn = true;
    public bool soundOn {
        get {
            return _soundOn;
        }
        set {
            // Only a real change touches the sources. Every AudioSource except the one named
            // SoundMusic goes to full or zero volume.
            if (_soundOn != value) {
                foreach (AudioSource audioSource in FindObjectsOfType(typeof(AudioSource)) as AudioSource[]) {
                    if (audioSource.name != "SoundMusic") {
                        audioSource.volume = value ? 1 : 0;
                    }
                }
            }
            _soundOn = value;
        }
    }

    bool _musicOn = true;
    public bool musicOn {
        get {
            return _musicOn;
        }
        set {
            if (_musicOn != value) {
                GameObject.Find("SoundMusic").GetComponent<AudioSource>().volume = value ? 1 : 0;
            }
            _musicOn = value;
        }
    }

    void Awake() {
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = false;
        // Stopping by name first makes a restart replace a pending load instead of running two at
        // once. A coroutine started by name can only be stopped by that same name.
        StopCoroutine("LoadApplicationState");
        StartCoroutine("LoadApplicationState");
    }

    void OnApplicationQuit() {
        SaveApplicationState();
    }

    void OnApplicationFocus(bool focusStatus) {
        if (!focusStatus) {
            SaveApplicationState();
        } else {
            StopCoroutine("LoadApplicationState");
            StartCoroutine("LoadApplicationState");
        }
    }

    public void SaveApplicationState() {
        OnSaveSkillTimesAction();
        LeaderBoardSample.Instance.SetLivePlayerDelete();
        PlayerPrefs.SetString("quitTime", DateTime.Now.ToString());
        // Adds the session time since the last save, so a reload of the saved total between two
        // saves does not count it twice.
        totalPlayTime += Time.realtimeSinceStartup - savedPlayTime;
        savedPlayTime = Time.realtimeSinceStartup;
        PlayerPrefs.SetFloat("totalPlayTime", totalPlayTime);

        //these parameters are crucial to save.
        Debug.Log("Data Save on Quit!");
    }
    IEnumerator LoadApplicationState() {
        yield return new WaitForSeconds(1.0f);
        // Replaces the in-memory total with the saved one. savedPlayTime marks how much of this
        // session that saved total already includes.
        totalPlayTime = PlayerPrefs.GetFloat("totalPlayTime", 0f);

        string date = PlayerPrefs.GetString ("quitTime", string.Empty);
        if (date != string.Empty) {
            DateTime quitTime = Convert.ToDateTime(date);
            TimeSpan span = DateTime.Now.Subtract(quitTime);
            totalSeconds = (float) span.TotalSeconds;
            int chestEarned = (int) (totalSeconds / secondsPerChest);
            if (chestEarned > 5) {
                chestEarned = 5;
            }
            for (int i = 0; i < chestEarned; i++) {
                GameManager.Instance.RewardPlayer4ComeBack();
            }
        }
        OnLoadSkillTimeAction ();

        yield return new WaitForSeconds(2.0f);
        LeaderBoardSample.Instance.SetLivePlayerToken();
    }
}
