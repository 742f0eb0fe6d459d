// The parts that no game scene holds, placed as a user of them would: two networked objects synced
// through the Photon transform view controls, a constant fire with its collision forwarder, a
// character whose camera draws into a UI panel, and the motion and camera scripts.
using DigitalRuby.PyroParticles;
using SELRENEX.UIForms.Utils;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

public static class PartsScene
{
	public static void Register()
	{
		Engine.AddScene("Parts", Build);
	}

	static void Build()
	{
		GameObject cam = Obj("Main Camera", null, 0, 2, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Transform canvas = Obj("Canvas").transform;

		// The owner spins and is twice as big; its copy follows what the stream carries.
		TransformSync writer = Add<TransformSync>("Writer");
		writer.transform.rotation = Quaternion.Euler(0, 90, 0);
		writer.transform.localScale = new Vector3(2, 2, 2);
		writer.gameObject.AddComponent<Rotate>();
		writer.remote = Add<TransformSync>("Reader");
		writer.remote.transform.position = new Vector3(0, 0, 3);

		// The fire with its sound, the forwarder on its base, and a stone dropped into it.
		GameObject fireObj = Obj("Fire", null, 4, 0, 0);
		AudioSource sound = fireObj.AddComponent<AudioSource>();
		sound.clip = Clip("FireLoop", 2);
		sound.volume = 0.8f;
		Add<ParticleSystem>("Flames", fireObj.transform);
		FireConstantBaseScript fire = fireObj.AddComponent<FireConstantBaseScript>();
		fire.StartTime = 2;
		fire.StopTime = 3;
		FireCollisionForwardScript forward = Add<FireCollisionForwardScript>("Base", fireObj.transform);
		forward.gameObject.AddComponent<BoxCollider>();
		forward.CollisionHandler = fireObj.AddComponent<FireHits>();
		GameObject stone = Obj("Stone", null, 4, 6, 0);
		stone.AddComponent<Rigidbody>();
		stone.AddComponent<SphereCollider>();
		Btn("StopFire", canvas, fire.Stop);

		// A remote player's character, spawned from its prefab; its camera draws into the panel.
		RectTransform panel = Obj("CharacterPanel", canvas).AddComponent<RectTransform>();
		panel.gameObject.AddComponent<Image>();
		panel.anchorMin = new Vector2(0.25f, 0.25f);
		panel.anchorMax = new Vector2(0.75f, 0.75f);
		panel.sizeDelta = Vector2.zero;
		GameObject character = Object.Instantiate(Prefab("Charprefab", go =>
		{
			go.AddComponent<ThirdPersonNetworkVik>();
			go.AddComponent<BombPointerByType>();
			CharToUIProjector projector = go.AddComponent<CharToUIProjector>();
			projector.CharacterCamera = Add<Camera>("CharacterCamera", go.transform);
			projector.CameraLayerMask = 1 << 8;
			projector.Characters = new[] { go.AddComponent<CharacterPointerByType>() };
			CharToUIProjectorInstantiator instantiator = go.AddComponent<CharToUIProjectorInstantiator>();
			instantiator.ProjectorPrefab = projector;
		}));
		character.transform.position = new Vector3(-4, 0, 0);
		character.GetComponent<CharToUIProjector>().parentRect = panel;
		character.GetComponent<CharToUIProjectorInstantiator>().PlaceHolder = panel;
		// The network spawn tells the new character's scripts; the local player doesn't own it.
		character.SendMessage("StartNewtorkPrefab", character);

		// The motion and camera scripts.
		Transform archway = Add<ArchwaySpinner>("Archway").transform;
		archway.position = new Vector3(0, 0, 8);
		Obj("Sign", null, 2, 0, 5).AddComponent<LookAtCamera>();
		CameraScript follow = Add<CameraScript>("FollowCamera");
		follow.target = archway;
		follow.distanceZ = -5;
		CameraScriptMap map = Add<CameraScriptMap>("MapCamera");
		map.target = fireObj.transform;
		map.distanceY = 10;
		CameraCharacterSelect select = Add<CameraCharacterSelect>("SelectCamera");
		select.target = character.transform;
		select.distanceY = 1;
		select.distanceZ = -3;
		Obj("Window", canvas).AddComponent<WindowAnimationHelper>();
		Add<Animator>("ShowButton", canvas).gameObject.AddComponent<AriggerAnimationUI>();
	}
}

// The game's side of the fire: what hits the fire is told.
public class FireHits : MonoBehaviour, ICollisionHandler
{
	public void HandleCollision(GameObject obj, Collision col)
	{
		Debug.Log(col.gameObject.name + " hit the fire's " + obj.name);
	}
}
