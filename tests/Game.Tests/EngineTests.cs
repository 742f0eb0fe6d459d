using PRINOFEN;
using UnityEngine;
using Xunit;

// The engine stand-in's UI, animation, audio and physics parts, through the game's own scripts.
public class EngineTests : TestScene
{
	[Fact]
	public void SoundDropsAReplayWithinATenthOfASecond()
	{
		AudioSource source = null;
		Engine.Build(() => source = Add<AudioSource>("Sounds"));
		var sound = new Sound { clip = new AudioClip(), source = source };
		Engine.Step(0.5f);
		sound.Play();
		Engine.Step(0.05f);
		sound.Play();
		Assert.Equal(1, source.oneShotsPlayed);
		Engine.Step(0.06f);
		sound.Play();
		Assert.Equal(2, source.oneShotsPlayed);
	}

	[Fact]
	public void BossTitleReplaysItsAnimationOnEachEnable()
	{
		GameObject title = null;
		Animator animator = null;
		Engine.Build(() =>
		{
			title = new GameObject("Title");
			title.SetActive(false);
			title.AddComponent<OnEnableUI>();
			animator = new GameObject("Text").AddComponent<Animator>();
			animator.transform.SetParent(title.transform, false);
		});
		Assert.False(animator.GetBool("TriggerBossText"));
		title.SetActive(true);
		Assert.True(animator.GetBool("TriggerBossText"));
	}
}
