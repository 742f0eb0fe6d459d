using UnityEngine;
using Leaderboards.Generic;
using PRINOFEN;

/// <summary>
/// The player's name for the live leaderboard: loaded from "playerName", asked for on a first play
/// (GameManager's start-up waits until it is set), and the player marked on- and offline there.
/// </summary>
public class LeaderBoardSample : Singleton<LeaderBoardSample>
{
    public string playerName = string.Empty;
    public GameObject namePanel;

    void Start()
    {
        playerName = PlayerPrefs.GetString("playerName", string.Empty);
        namePanel.SetActive(playerName == string.Empty);
    }

    /// <summary>
    /// The name typed into the name panel; an empty one leaves the game waiting.
    /// </summary>
    public void SetPlayerName(string typedName)
    {
        if (typedName.Trim() == string.Empty)
            return;
        playerName = typedName.Trim();
        PlayerPrefs.SetString("playerName", playerName);
        namePanel.SetActive(false);
        // The first play starts the tutorial.
        if (!PlayerPrefs.HasKey("isFirstTime"))
        {
            PlayerPrefs.SetInt("isFirstTime", 1);
            TutorialManager.Instance.StartCoroutine("StartTutorial");
        }
        SetLivePlayerToken();
    }

    public void SetLivePlayerToken()
    {
        if (playerName != string.Empty)
            LiveLeaderboard.SetOnline(playerName);
    }

    public void SetLivePlayerDelete()
    {
        LiveLeaderboard.SetOffline(playerName);
    }
}
