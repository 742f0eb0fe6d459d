using SELRENEX.UIForms.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The outside parts through the small scene as the example builds it.
public class PartsTests : TestScene
{
	public PartsTests()
	{
		PartsScene.Register();
		Engine.LoadLevel(0);
		Engine.Step(0.02f);
	}

	[Fact]
	public void TheStreamTakesTheWritersRotationAndScaleToTheReader()
	{
		Transform writer = GameObject.Find("Writer").transform, reader = GameObject.Find("Reader").transform;
		Engine.Run(0.2f);
		// 11 frames at 180 degrees and 1 unit a second toward what was sent.
		Assert.Equal(39.6f, Quaternion.Angle(Quaternion.identity, reader.rotation), 1);
		Assert.Equal(1.127f, reader.localScale.x, 2);
		Engine.Run(2);
		Assert.InRange(Quaternion.Angle(writer.rotation, reader.rotation), 0, 1);
		Assert.Equal(new Vector3(2, 2, 2), reader.localScale);
	}

	[Fact]
	public void TheFiresSoundFadesInAndStopFadesItOutAndRemovesTheFire()
	{
		AudioSource sound = GameObject.Find("Fire").GetComponent<AudioSource>();
		Engine.Run(0.98f);
		Assert.Equal(0.4f, sound.volume, 2);
		Engine.Run(2);
		Assert.Equal(0.8f, sound.volume, 2);
		GameObject.Find("StopFire").GetComponent<Button>().onClick.Invoke();
		Engine.Run(1.5f);
		Assert.Equal(0.4f, sound.volume, 2);
		Assert.True(sound.isPlaying);
		Engine.Run(1.6f);
		Assert.Null(GameObject.Find("Fire"));
	}

	[Fact]
	public void TheSpawnGivesTheKeeperARemoteCharactersProjectorAndNotAnOwnedOnes()
	{
		GameObject remote = GameObject.Find("Charprefab(Clone)");
		remote.GetComponent<ThirdPersonNetworkVik>().isMineBoolean = true;
		GameObject owned = Object.Instantiate(remote);
		owned.SendMessage("StartNewtorkPrefab", owned);
		// A keeper takes the projector it kept along when it goes.
		Object.Destroy(owned.GetComponent<CharToUIProjectorInstantiator>());
		Object.Destroy(remote.GetComponent<CharToUIProjectorInstantiator>());
		Engine.Run(0.1f);
		Assert.True(remote == null);
		Assert.False(owned == null);
	}

	[Fact]
	public void TheArchwaySpinsInGameTimeAndTheFollowCameraFacesIt()
	{
		Transform follow = GameObject.Find("FollowCamera").transform, archway = GameObject.Find("Archway").transform;
		Engine.Run(13);
		// Started on the first frame, so 13 s at 30 degrees a second, wrapped at 360.
		Assert.Equal(30f, archway.localEulerAngles.y, 1);
		Assert.Equal(0, Vector3.Angle(follow.forward, archway.position - follow.position), 1);
	}
}
