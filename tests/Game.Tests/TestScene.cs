using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine with its own PlayerPrefs file and a fixed Random seed.
public abstract class TestScene : IDisposable
{
	protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".prefs");

	protected TestScene()
	{
		Engine.Reset();
		PlayerPrefs.FilePath = prefsPath;
		UnityEngine.Random.InitState(1);
	}

	// A key pressed for one frame.
	protected static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Step(0.02f);
	}

	// No script may have thrown along the way.
	public void Dispose()
	{
		Exception[] errors = Engine.Errors.ToArray();
		Engine.Reset();
		File.Delete(prefsPath);
		Assert.Empty(errors);
	}
}
