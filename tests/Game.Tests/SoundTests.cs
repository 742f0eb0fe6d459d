/*
 * Checks that a Sound ignores a Play 0.05 s after the last one but plays one 0.11 s after,
 * counting one-shots on its source.
 */
using PRINOFEN;
using UnityEngine;
using Xunit;

// The game's sounds, through the game scene's SoundManager.
public class SoundTests : GameSceneTest
{
	[Fact]
	public void ASoundDropsAReplayWithinATenthOfASecond()
	{
		Play();
		Sound sound = SoundManager.Instance.criticalTap;
		int played = sound.source.oneShotsPlayed;
		sound.Play();
		Engine.Step(0.05f);
		sound.Play();
		Assert.Equal(played + 1, sound.source.oneShotsPlayed);
		Engine.Step(0.06f);
		sound.Play();
		Assert.Equal(played + 2, sound.source.oneShotsPlayed);
	}
}
