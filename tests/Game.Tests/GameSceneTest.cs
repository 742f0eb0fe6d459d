using UnityEngine;
using UnityEngine.UI;

// The game scene as the example builds it, and what a player does in it.
public abstract class GameSceneTest : TestScene
{
	protected static void StartGame()
	{
		GameScene.Register();
		Engine.LoadLevel(0);
		Engine.Step(0.02f);
	}

	protected static string Show(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	protected static void Tap(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Input.AddTouch(new Vector2(Screen.width / 2, Screen.height / 2));
			Engine.Step(0.02f);
		}
	}

	// Clicks a UI button, as the host's press does.
	protected static void Press(string path)
	{
		Press(GameObject.Find(path).GetComponent<Button>());
	}

	protected static void Press(Button button)
	{
		button.onClick.Invoke();
		Engine.Step(0.02f);
	}

	// A returning player past the logo, with the enemy set as a test scene wants it.
	protected static void Play(int enemiesPerStage = 10, int baseHP = 10)
	{
		PlayerPrefs.SetString("playerName", "Ann");
		PlayerPrefs.SetInt("isFirstTime", 1);
		StartGame();
		Enemy.Instance.enemiesPerStage = enemiesPerStage;
		Enemy.Instance.baseHP = baseHP;
		Engine.Run(9);
	}
}
