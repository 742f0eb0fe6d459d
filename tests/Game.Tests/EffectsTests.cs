using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Effect groups of the spell-effects package with their leaves (tech effects), as the effect
// prefabs hold them: each leaf has a DurationTimingALRITRA and a tech effect on one object.
public class EffectsTests : TestScene
{
	// A light leaf that notes each phase as the base class runs it.
	class NotingLight : LightALRITRA
	{
		[System.NonSerialized]
		public List<string> noted = new List<string>();

		public override void OnAwake() { noted.Add("Awake"); }
		public override void OnStart() { noted.Add("Start"); }
		protected override bool PreLaunchCheck() { noted.Add("Check"); return true; }
		protected override void InitParameters() { noted.Add("Init"); }
		public override void OnActivate() { noted.Add("Activate"); base.OnActivate(); }
		public override void OnUpdate() { if (noted[noted.Count - 1] != "Update") noted.Add("Update"); }
		public override void OnDeactivate() { noted.Add("Deactivate"); base.OnDeactivate(); }
		public override void OnPostroll() { noted.Add("Postroll"); base.OnPostroll(); }
	}

	static GameObject Leaf(Component group, string name, float delay, float duration, AnimationCurve visibility = null)
	{
		var leaf = new GameObject(name);
		leaf.transform.parent = group.transform;
		DurationTimingALRITRA timing = leaf.AddComponent<DurationTimingALRITRA>();
		timing.delay = delay;
		timing.duration = duration;
		if (visibility != null) timing.visibilityCurve = visibility;
		return leaf;
	}

	[Fact]
	public void LeavesRunTheirPhasesInOrderAndTheGroupRemovesItself()
	{
		EffectGroupALRITRA group = null;
		NotingLight flash = null;
		Light light = null;
		AudioSource boom = null;
		Engine.Build(() =>
		{
			group = Add<EffectGroupALRITRA>("Blast");
			GameObject flashObject = Leaf(group, "Flash", 0.5f, 1f);
			light = flashObject.AddComponent<Light>();
			flash = flashObject.AddComponent<NotingLight>();
			var boomObject = new GameObject("Boom");
			boomObject.transform.parent = group.transform;
			boom = boomObject.AddComponent<AudioSource>();
			boom.clip = new AudioClip { length = 0.3f };
			boomObject.AddComponent<AudioSourceOneShotALRITRA>();
		});
		Engine.Run(0.2f);
		// Launched, the light waits out its delay in the dark; the one-shot fired at once.
		Assert.Equal(new[] { "Awake", "Start", "Check", "Init" }, flash.noted);
		Assert.False(light.enabled);
		Assert.True(boom.isPlaying);
		Engine.Run(0.6f);
		Assert.True(light.enabled);
		Assert.Equal("Update", flash.noted[flash.noted.Count - 1]);
		Assert.True(boom == null);
		Engine.Run(0.8f);
		Assert.Equal(new[] { "Awake", "Start", "Check", "Init", "Activate", "Update", "Deactivate", "Postroll" }, flash.noted);
		Assert.False(light.enabled);
		Assert.True(flash == null);
		Assert.True(group == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ZodiacFadesWithItsTimingWhileShown()
	{
		Projector projector = null;
		var shared = new Material { name = "Zodiac" };
		shared.SetColor("_TintColor", new Color(1f, 0.5f, 0f, 1f));
		Engine.Build(() =>
		{
			var group = Add<EffectGroupALRITRA>("Shock");
			GameObject ring = Leaf(group, "Ring", 0f, 2f, AnimationCurve.EaseInOut(0f, 1f, 2f, 0f));
			projector = ring.AddComponent<Projector>();
			projector.material = shared;
			ring.AddComponent<ZodiacProjectorALRITRA>().startAngle = 90f;
		});
		// Active from the first frame: one second in, the curve is half way down.
		Engine.Run(1.02f);
		Assert.True(projector.enabled);
		Assert.Equal(0.5f, projector.material.GetColor("_TintColor").a, 2);
		Assert.Equal(1f, shared.GetColor("_TintColor").a);
		Assert.Equal(90f, projector.transform.eulerAngles.y, 1);
		Engine.Run(0.9f);
		Assert.InRange(projector.material.GetColor("_TintColor").a, 0f, 0.01f);
		Engine.Run(0.2f);
		Assert.True(projector == null);
		Assert.True(GameObject.Find("Shock") == null);
	}

	[Fact]
	public void WaitingEffectLaunchesOnContinueAndSwapsFadesAndRestoresMaterials()
	{
		Renderer body = null;
		Dematerialize effect = null;
		var ghost = new Material { name = "Ghost" };
		ghost.SetColor("_TintColor", Color.white);
		Engine.Build(() =>
		{
			EffectResponderImplantALRITRA knight = Add<EffectResponderImplantALRITRA>("Knight");
			var bodyObject = new GameObject("Body");
			bodyObject.transform.parent = knight.transform;
			body = bodyObject.AddComponent<MeshRenderer>();
			body.material = new Material { name = "Armour" };
			bodyObject.AddComponent<SwappableMaterialImplantALRITRA>().flavorMappings = new[]
			{
				new SwappableMaterialImplantALRITRA.FlavorToMaterialMapping { flavorMaterial = ghost, flavorString = "ghost", shaderProperty = "_TintColor" }
			};
			effect = Add<Dematerialize>("Dematerialize");
			effect.effectTarget = knight.gameObject;
			effect.effectParameters.flavorString = "ghost";
			GameObject fade = Leaf(effect, "Fade", 0f, 1f, AnimationCurve.EaseInOut(0f, 1f, 1f, 0f));
			fade.AddComponent<DMTZ_Dematerialize>().materialsToModify = new[] { new MaterialSwapAgentALRITRA.MaterialsToModify() };
		});
		// The effect waits for OnContinueEffect (no responder here, so it comes on the next Invoke
		// pass), then its leaf swaps in the ghost material and fades it out over its second.
		Engine.Run(0.54f);
		Assert.StartsWith("Ghost", body.material.name);
		Assert.Equal(0.5f, body.material.GetColor("_TintColor").a, 2);
		Engine.Run(1f);
		Assert.StartsWith("Armour", body.material.name);
		Assert.True(effect == null);
		Assert.Equal(1f, ghost.GetColor("_TintColor").a);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void InterruptEndsTheLeavesEarly()
	{
		EffectGroupALRITRA group = null;
		AudioSource crackle = null;
		Engine.Build(() =>
		{
			group = Add<EffectGroupALRITRA>("Burn");
			GameObject loop = Leaf(group, "Crackle", 0f, 10f);
			crackle = loop.AddComponent<AudioSource>();
			crackle.clip = new AudioClip { length = 1f };
			crackle.loop = true;
			loop.AddComponent<AudioSourceALRITRA>();
			Leaf(group, "Later", 5f, 1f).AddComponent<MeshRenderer>().gameObject.AddComponent<MeshALRITRA>();
		});
		Engine.Run(1f);
		Assert.True(crackle.isPlaying);
		group.BroadcastMessage("OnInterruptEffect");
		Engine.Run(0.1f);
		Assert.True(crackle == null);
		Assert.True(group == null);
		Assert.Empty(Engine.Errors);
	}
}
