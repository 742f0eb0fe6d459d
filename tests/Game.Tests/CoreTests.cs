using UnityEngine;
using Xunit;

public class CoreTests : TestScene
{
	[Fact]
	public void ArchwaySpinnerYawFollowsGameTime()
	{
		ArchwaySpinner spinner = null;
		Engine.Build(() => spinner = Add<ArchwaySpinner>("Archway"));
		Engine.Run(13f);
		// Started on the first frame, so 12.98 s at 30 degrees a second, wrapped at 360.
		Assert.Equal(29.4f, spinner.transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void SingletonFindsTheLiveInstanceUntilItIsDestroyed()
	{
		Assert.False(MouseCursor.Exists);
		MouseCursor cursor = null;
		Engine.Build(() => cursor = Add<MouseCursor>("Cursor"));
		Assert.Same(cursor, MouseCursor.Instance);
		Object.Destroy(cursor.gameObject);
		Assert.True(MouseCursor.Exists);
		Engine.Step(0.02f);
		Assert.False(MouseCursor.Exists);
		Assert.True(MouseCursor.Instance == null);
	}

	[Fact]
	public void CameraShakeMovesThenSettlesAtRest()
	{
		CameraShake shake = null;
		Engine.Build(() => shake = Add<CameraShake>("Camera"));
		Engine.Step(0.02f);
		shake.OnCameraShake(0);
		Engine.Run(0.4f);
		Vector3 shaken = shake.transform.localPosition;
		Assert.NotEqual(Vector3.zero, shaken);
		Engine.Run(1.2f);
		Assert.Equal(new Vector3(0f, 0.9f, 0f), shake.transform.localPosition);
	}

	[Fact]
	public void TinyStarterLoadsTheShopScene()
	{
		bool shopBuilt = false;
		Engine.AddScene("Start", () => Add<TinyStarter>("Starter"));
		Engine.AddScene("SHOP", () => shopBuilt = true);
		Engine.LoadLevel(0);
		Engine.Step(0.02f);
		Assert.True(shopBuilt);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(GameObject.Find("Starter"));
	}

	[Fact]
	public void FighterManagerKeepsTheUnlockAcrossARestart()
	{
		Engine.Build(() => Add<FighterManager>("Fighters"));
		Engine.Step(0.02f);
		Assert.Equal(1, FighterManager.Instance.unlockedHeroCounter);
		FighterManager.Instance.CheckNextHero();
		Application.Quit();

		Engine.Reset();
		PlayerPrefs.FilePath = prefsPath;
		Engine.Build(() => Add<FighterManager>("Fighters"));
		Engine.Step(0.02f);
		Assert.Equal(2, FighterManager.Instance.unlockedHeroCounter);
	}
}
