// The effects demo scene as the Unity editor held it: the ground and the scene settings, the
// player's MageRobot with its casting and target responders, Constructor NPCs and an NPC of the
// TEMPLATE rig roaming on waypoint loops with their responders and implants, the selection manager,
// the camera, and the demo interface whose button bars launch the spells that EffectsSpells builds.
// Art is blank placeholders; all behaviour is the package's own scripts.
using System;
using System.Linq;
using UnityEngine;
using static Kit;
using Targeting = DemoEffectLauncherALRITRA.TargetingMethod;

public static class EffectsScene
{
	static readonly int Ground = LayerMask.NameToLayer("Ground");
	static readonly int Character = LayerMask.NameToLayer("Character");
	static readonly int Rollover = LayerMask.NameToLayer("Rollover");
	static readonly int Ragdoll = LayerMask.NameToLayer("Ragdoll");

	public static void Register()
	{
		Engine.AddScene("Effects", Build);
	}

	static void Build()
	{
		GlobalSceneSettingsALRITRA settings = Add<GlobalSceneSettingsALRITRA>("Global Scene Settings");
		settings.walkable = settings.projectable = 1 << Ground;
		settings.forceable = settings.character = 1 << Character;
		settings.rollover = 1 << Rollover;
		settings.ragdoll = 1 << Ragdoll;

		GameObject terrain = Obj("Terrain", null, -500, 0, -500);
		terrain.layer = Ground;
		terrain.AddComponent<Terrain>();
		terrain.AddComponent<TerrainCollider>();
		TerrainEjectaImplant ejecta = terrain.AddComponent<TerrainEjectaImplant>();
		ejecta.ejectaNamePrefix = "Terrain";
		ejecta.ejectaDustEffect = EffectsSpells.TerrainDust();

		GameObject player = MageRobot();
		Add<SceneManager>("Scene Manager").playerAvatar = player;

		GameObject cam = Obj("Main Camera", null, 0, 4, -8);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<PerlinCameraShakeImplantALRITRA>();
		DemoCameraAvatarTracker tracker = cam.AddComponent<DemoCameraAvatarTracker>();
		tracker.target = player.transform;
		tracker.distance = 8;
		tracker.height = 4;

		// Each NPC walks the loop it starts on, in and out of the Ring of Fire's reach. A dead one's
		// ragdoll lies for three seconds, then fades away before it goes; Constructor A's burns are
		// harmless.
		GameObject corpse = Prefab("Constructor Ragdoll", go =>
		{
			Chain(go.transform, "Bip001/Bip001 Pelvis", new Vector3(0, 1, 0));
			go.AddComponent<EffectResponderImplantALRITRA>();
			EffectsSpells.Swappable(Painted(Add<MeshRenderer>("Mesh", go.transform)).gameObject, "Dematerialize");
		});
		NamedEffectALRITRA dispose = EffectsSpells.Dematerialize("Dematerialize", true).GetComponent<Dematerialize>();
		dispose.transform.Find("Swap And Fade").GetComponent<DurationTimingALRITRA>().delay = 3f;
		Waypoints("Waypoints A", new Vector3(8, 0, 4), new Vector3(16, 0, 4), new Vector3(16, 0, 10), new Vector3(8, 0, 10));
		Waypoints("Waypoints B", new Vector3(-6, 0, 8), new Vector3(-3, 0, 14), new Vector3(-9, 0, 14));
		Waypoints("Waypoints C", new Vector3(2, 0, 9), new Vector3(6, 0, 12), new Vector3(0, 0, 14));
		Constructor("Constructor A", new Vector3(8, 0, 4), corpse, dispose, false);
		Constructor("Constructor B", new Vector3(-6, 0, 8), corpse, dispose);
		Constructor("Constructor C", new Vector3(2, 0, 9), corpse, dispose);

		RolloverSelectionManagerALRITRA selection = Add<RolloverSelectionManagerALRITRA>("Rollover Selection Manager");
		selection.rolloverLight = Add<Light>("Rollover Light", selection.transform);
		selection.rolloverLayer = 1 << Rollover;

		// The selection markers, the free-targeting anchor, and the Misc bar's responders and
		// implants: bootprints on the player; burning, the marker and a material to swap on the NPCs.
		selection.selectronPrefab = EffectsSpells.BasicSelectron();
		selection.freeTargetingSelectronPrefab = EffectsSpells.FreeTargetSelectron();
		selection.freeTargetingAnchor = Obj("Free Targeting Anchor", selection.transform).transform;
		selection.freeTargetingAnchor.gameObject.SetActive(false);
		selection.freeTargetingLayers = 1 << Ground;
		Chain(player.transform, MageRobotResponderBase.HierarchyPath.LeftFootToe, new Vector3(0f, -0.1f, 0.15f));
		Chain(player.transform, MageRobotResponderBase.HierarchyPath.RightFootToe, new Vector3(0f, -0.1f, 0.15f));
		More(player, Responder<BBP_TargetResponder_MageRobot>("Basic Bootprints", EffectsSpells.BootprintFeet));
		// The player as a target: its own Earthquake Romp (without grunts), burns and the Basic
		// Character's anchors.
		More(player, Responder<EQR_TargetResponder_MageRobot>("Earthquake Romp SC", r => r.grunting = false), Responder<UIF_TargetResponder_MageRobot>("Up In Flames"),
			Responder<BCHAR_Responder_MageRobot>("Basic Character"));
		foreach (string npc in new[] { "Constructor A", "Constructor B", "Constructor C" })
		{
			More(GameObject.Find(npc), Responder<BCHAR_Responder_Constructor>("Basic Character"), Responder<SELE_TargetResponder_Constructor>("Basic Selectron"));
			EffectsSpells.Swappable(GameObject.Find(npc + "/Mesh"), "Dematerialize");
		}

		DemoInterfaceManagerALRITRA demo = Add<DemoInterfaceManagerALRITRA>("Demo Interface");
		demo.helpTexture = Asset<Texture>("help");
		demo.interruptTexture = Asset<Texture>("interrupt");
		demo.previousBarTexture = Asset<Texture>("previous bar");
		demo.nextBarTexture = Asset<Texture>("next bar");
		demo.helpDescription = Asset<TextAsset>("help");
		demo.helpDescription.text = "Keys 1 to 8 launch the bar's effects, PageUp and PageDown change bars, T the time scale, H hides this.";

		// The bars, in page order, each action a Launcher of its builder in EffectsSpells. Constructor
		// B casts the Spells bar's spells too.
		GameObject romp = EffectsSpells.EarthquakeRomp(), broil = EffectsSpells.FlameBroil(), ring = EffectsSpells.RingOfFire();
		GameObject b = GameObject.Find("Constructor B");
		Bar(demo, "1 Spells", "Spells",
			Launcher("Earthquake Romp", romp, Targeting.Use_Selected_Target),
			Launcher("Flame Broil", broil, Targeting.Use_Selected_Target),
			Launcher("Ring Of Fire", ring, Targeting.Target_Nothing),
			Launcher("Mage Casting Aura", EffectsSpells.MageCastingAura(), Targeting.Target_Nothing),
			Launcher("Earthquake Romp (Constructor B)", romp, Targeting.Use_Selected_Target, true, b),
			Launcher("Flame Broil (Constructor B)", broil, Targeting.Use_Selected_Target, true, b),
			Launcher("Ring Of Fire (Constructor B)", ring, Targeting.Target_Nothing, true, b));
		Bar(demo, "2 Burning", "Burning",
			Launcher("Up In Flames", EffectsSpells.UpInFlames().gameObject, Targeting.Use_Selected_Target, false));

		// The lightning spells. The player casts Sparks of the Tempest at the selected NPC, and
		// Constructor B casts it at the player from its right hand; the strikes, impacts, barrages
		// and the blast go off at the selected NPC, whose responders let them go on.
		EffectResponderALRITRA[] struck = { Responder<UIF_TargetResponder_Generic>("Sparks Of The Tempest Impact"),
			Responder<EffectResponderALRITRA>("Lightning Strike"), Responder<EffectResponderALRITRA>("Lightning Impact"),
			Responder<EffectResponderALRITRA>("Electromantic Blast") };
		// The player's body, where missiles aim and hit.
		player.transform.Find(MageRobotResponderBase.HierarchyPath.Ribs).gameObject.AddComponent<COIImplantBaseALRITRA>();
		GameObject robotBody = Obj("Body", player.transform, 0, 1, 0);
		robotBody.layer = Character;
		robotBody.AddComponent<CapsuleCollider>().isTrigger = true;
		EffectResponderImplantALRITRA caster = player.GetComponent<EffectResponderImplantALRITRA>();
		caster.effectResponders = caster.effectResponders.Concat(struck).Append(Responder<SOTT_CastingResponder_MageRobot>("Sparks Of The Tempest", r =>
		{
			r.dramaticPause = 0.5f;
			r.igniteTime = 0.5f;
			r.releaseTime = 1.2f;
			r.cinematicCamera.enable = true;
			r.cinematicCamera.heightOffset = 2f;
			r.cinematicCamera.distanceOffset = 4f;
			r.cinematicCamera.dampeningCurve = AnimationCurve.EaseInOut(0f, 2f, 90f, 8f);
		})).ToArray();
		foreach (GameObject npc in GameObject.FindGameObjectsWithTag("NPC"))
		{
			Chain(npc.transform, "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand", new Vector3(0.35f, 0.2f, 0.2f));
			EffectResponderImplantALRITRA implant = npc.GetComponent<EffectResponderImplantALRITRA>();
			implant.effectResponders = implant.effectResponders.Concat(struck).Append(Responder<SOTT_CastingResponder_Constructor>("Sparks Of The Tempest", r =>
			{
				r.dramaticPause = 0.3f;
				r.igniteTime = 0.6f;
				r.releaseTime = 1.2f;
			})).ToArray();
		}
		GameObject sparks = EffectsSpells.SparksOfTheTempest();
		DemoEffectLauncherALRITRA npcSparks = Launcher("Sparks Of The Tempest (Constructor B)", sparks, Targeting.Use_Specified_Target);
		npcSparks.effectSource = GameObject.Find("Constructor B");
		npcSparks.effectTarget = player;
		Bar(demo, "3 Lightning", "Lightning",
			Launcher("Sparks Of The Tempest", sparks, Targeting.Use_Selected_Target),
			npcSparks,
			Launcher("Lightning Strike", EffectsSpells.LightningStrike().gameObject, Targeting.Use_Selected_Target, false),
			Launcher("Lightning Impact", EffectsSpells.LightningImpact().gameObject, Targeting.Use_Selected_Target, false),
			Launcher("Lightning Strike Barrage", EffectsSpells.LightningStrikeBarrage().gameObject, Targeting.Use_Selected_Target, false),
			Launcher("Lightning Impact Barrage", EffectsSpells.LightningImpactBarrage().gameObject, Targeting.Use_Selected_Target, false),
			Launcher("Ballistic Debris Barrage", EffectsSpells.BallisticDebrisBarrage().gameObject, Targeting.Use_Selected_Target, false),
			Launcher("Electromantic Blast", EffectsSpells.ElectromanticBlast().gameObject, Targeting.Use_Selected_Target, false));
		Bar(demo, "4 Misc", "Misc",
			Launcher("Burning Fallout", EffectsSpells.BurningFallout(), Targeting.Use_Selected_Target, false),
			Launcher("Fiery Explosion", EffectsSpells.FieryExplosion().gameObject, Targeting.Use_Free_Target),
			Launcher("Fiery Orb", EffectsSpells.SeekingFieryOrb(), Targeting.Use_Free_Target),
			Launcher("Dematerialize", EffectsSpells.Dematerialize(), Targeting.Use_Selected_Target, false),
			Launcher("Basic Bootprints", EffectsSpells.BasicBootprints(), Targeting.Target_Self),
			Launcher("Basic Object Spawn", EffectsSpells.BasicObjectSpawn(), Targeting.Use_Free_Target));

		Caster(b, cam.transform);
		// The player's spells on itself, and the TEMPLATE rig's NPC casting at the selected NPC.
		GameObject template = TemplateNpc();
		Bar(demo, "5 Characters", "Characters",
			Launcher("Earthquake Romp (Self)", romp, Targeting.Target_Self),
			Launcher("Up In Flames (Self)", EffectsSpells.UpInFlames().gameObject, Targeting.Target_Self, false),
			Launcher("Burning Fallout (Self)", EffectsSpells.BurningFallout(), Targeting.Target_Self, false),
			Launcher("Earthquake Romp (Template NPC)", romp, Targeting.Use_Selected_Target, true, template),
			Launcher("Flame Broil (Template NPC)", broil, Targeting.Use_Selected_Target, true, template),
			Launcher("Ring Of Fire (Template NPC)", ring, Targeting.Target_Nothing, true, template));
	}

	// Constructor B's casting responders for the Spells bar, and its third-person camera, from which
	// its Sparks of the Tempest starts a cinema camera.
	static void Caster(GameObject npc, Transform cam)
	{
		More(npc, Responder<EQR_CastingResponder_Constructor>("Earthquake Romp", r => r.dramaticPause = 0.5f),
			Responder<FB_CastingResponder_Constructor>("Flame Broil", r => r.dramaticPause = 0.5f),
			Responder<ROF_CastingResponder_Constructor>("Ring Of Fire", r =>
			{
				r.dramaticPause = 0.5f;
				r.armUpDuration = 1f;
				r.castingPrefab = EffectsSpells.RingOfFireHandFlame();
			}));
		npc.AddComponent<ThirdPersonCamera_CS_ALRITRA>().cameraTransform = cam;
		SOTT_CastingResponder_Constructor.SOTT_CinemaCamera cinema = npc.GetComponent<EffectResponderImplantALRITRA>().effectResponders
			.OfType<SOTT_CastingResponder_Constructor>().Single().cinematicCamera;
		cinema.enable = true;
		cinema.heightOffset = 2f;
		cinema.distanceOffset = 4f;
		cinema.dampeningCurve = AnimationCurve.EaseInOut(0f, 2f, 90f, 8f);
	}

	// An NPC of the TEMPLATE rig, on a loop beside the player: the Bip001 bones that its Basic
	// Character names and the Bip01 spine of its Up In Flames, which burns it to death. It is
	// selected, burned and knocked about, and casts the Spells bar's spells.
	static GameObject TemplateNpc()
	{
		Waypoints("Waypoints D", new Vector3(2, 0, 1), new Vector3(2, 0, -1.5f), new Vector3(0, 0, -2));
		GameObject npc = Npc("Template NPC", new Vector3(2, 0, 1), AnimClip("ArmsWideSummoning", 1.5f));
		Chain(npc.transform, UIF_TargetResponder_TEMPLATE.HierarchyPath.Spine, new Vector3(0, 1f, 0));
		Chain(npc.transform, "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand", new Vector3(-0.35f, 0.2f, 0.2f));
		Chain(npc.transform, "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand", new Vector3(0.35f, 0.2f, 0.2f));
		npc.GetComponent<EffectResponderImplantALRITRA>().effectResponders = new EffectResponderALRITRA[]
		{
			Responder<SELE_TargetResponder_Generic>("Basic Selectron"),
			Responder<BCHAR_Responder_TEMPLATE>("Basic Character"),
			Responder<UIF_TargetResponder_TEMPLATE>("Up In Flames"),
			Responder<UIF_TargetResponder_Generic>("Flame Broil Impact", r => r.transformPath = UIF_TargetResponder_TEMPLATE.HierarchyPath.Spine),
			Responder<EQR_CastingResponder_TEMPLATE>("Earthquake Romp", r => r.dramaticPause = 0.5f),
			Responder<FB_CastingResponder_TEMPLATE>("Flame Broil", r =>
			{
				r.dramaticPause = 0.5f;
				r.igniteTime = 1f;
				r.releaseTime = 1.5f;
			}),
			Responder<ROF_CastingResponder_TEMPLATE>("Ring Of Fire", r => r.dramaticPause = 0.5f),
		};
		return npc;
	}

	// The player: a MageRobot (Mecanim) with the casting responders of the Spells bar.
	static GameObject MageRobot()
	{
		GameObject robot = Obj("MageRobot");
		robot.tag = "Player";
		robot.layer = Character;
		// Kept out of the stand-in's gravity, which has no ground to stop it.
		robot.AddComponent<Rigidbody>().isKinematic = true;
		robot.AddComponent<MageRobotController>();
		robot.GetComponent<Animator>().runtimeAnimatorController = MageRobotMecanim();
		Chain(robot.transform, MageRobotResponderBase.HierarchyPath.Ribs, new Vector3(0, 1.2f, 0));
		Chain(robot.transform, MageRobotResponderBase.HierarchyPath.RightHandMount, new Vector3(0.4f, 0.1f, 0.3f));
		Chain(robot.transform, MageRobotResponderBase.HierarchyPath.LeftHandMount, new Vector3(-0.4f, 0.1f, 0.3f));
		MageRobotImplant implant = robot.AddComponent<MageRobotImplant>();
		implant.characterCollider = robot.GetComponent<CapsuleCollider>();
		implant.effectResponders = new EffectResponderALRITRA[]
		{
			Responder<EQR_CastingResponder_MageRobot>("Earthquake Romp", r => r.dramaticPause = 0.5f),
			Responder<FB_CastingResponder_MageRobot>("Flame Broil", r => r.dramaticPause = 0.5f),
			Responder<ROF_CastingResponder_MageRobot>("Ring Of Fire", r => { r.dramaticPause = 0.5f; r.armUpDuration = 1f; }),
			Responder<EffectResponderALRITRA>("Mage Casting Aura"),
		};
		return robot;
	}

	// The MageRobot's Mecanim controller: Idle; Locomotion, the blend of the walk and run clips
	// (straight steps LF and RT, turning steps LFT and RTT) that goes 4 m and turns 120 degrees a
	// second at full Speed and Direction; Jump, while the Jump bool is set, back at its end.
	static RuntimeAnimatorController MageRobotMecanim()
	{
		AnimatorState idle = new AnimatorState { name = "Idle", clips = new[] { AnimClip("Idle", 2f, true) } };
		AnimatorState loco = new AnimatorState
		{
			name = "Locomotion", velocity = new Vector3(0f, 0f, 4f), angularSpeed = 120f, blendParameter = "Speed", blendParameterY = "Direction",
			clips = new[] { Steps("WalkForward", 1f, "OnWalkFootstepEvent", ""), Steps("WalkTurn", 1f, "OnWalkFootstepEvent", "T"),
				Steps("RunForward", 0.6f, "OnRunFootstepEvent", ""), Steps("RunTurn", 0.6f, "OnRunFootstepEvent", "T") },
		};
		AnimatorState jump = new AnimatorState { name = "Jump", velocity = loco.velocity, blendParameter = "Speed", clips = new[] { AnimClip("Jump", 0.8f) } };
		idle.transitions = new[] { new AnimatorTransition { destinationState = loco, parameter = "Speed", mode = AnimatorConditionMode.Greater, threshold = 0.1f } };
		loco.transitions = new[]
		{
			new AnimatorTransition { destinationState = idle, parameter = "Speed", mode = AnimatorConditionMode.Less, threshold = 0.1f },
			new AnimatorTransition { destinationState = jump, parameter = "Jump", mode = AnimatorConditionMode.If },
		};
		jump.transitions = new[] { new AnimatorTransition { destinationState = loco, hasExitTime = true } };
		RuntimeAnimatorController controller = Asset<RuntimeAnimatorController>("MageRobot");
		controller.states = new[] { idle, loco, jump };
		return controller;
	}

	// A looping step clip: the right foot lands at a quarter of it, the left at three quarters.
	static AnimationClip Steps(string name, float length, string function, string turning)
	{
		AnimationClip clip = AnimClip(name, length, true);
		clip.AddEvent(new AnimationEvent { functionName = function, stringParameter = "RT" + turning, time = length / 4 });
		clip.AddEvent(new AnimationEvent { functionName = function, stringParameter = "LF" + turning, time = length * 3 / 4 });
		return clip;
	}

	// A Constructor NPC: its target responders, and a ragdoll when fire kills it, which the dispose
	// effect takes away. When its burns aren't lethal, they only stop it for a while.
	static void Constructor(string name, Vector3 at, GameObject corpse, NamedEffectALRITRA dispose, bool lethal = true)
	{
		GameObject npc = Npc(name, at, AnimClip("idle", 2f), AnimClip("idle_summoning", 1f));
		npc.GetComponent<EffectResponderImplantALRITRA>().effectResponders = new EffectResponderALRITRA[]
		{
			Responder<EQR_TargetResponder_Constructor>("Earthquake Romp SC"),
			Responder<UIF_TargetResponder_Generic>("Flame Broil Impact"),
			Responder<UIF_TargetResponder_Constructor>("Up In Flames", r => r.isLethal = lethal),
		};
		RagdollImplantALRITRA ragdoll = npc.AddComponent<RagdollImplantALRITRA>();
		ragdoll.corpseDummy = corpse.transform;
		ragdoll.corpseDisposeFX = dispose;
	}

	// An NPC of the Bip001 rig (legacy Animation with the given clips, footstep events on its walk)
	// roaming the nearest free waypoint loop: selectable, and knocked back by forces.
	static GameObject Npc(string name, Vector3 at, params AnimationClip[] clips)
	{
		GameObject npc = Obj(name, null, at.x, at.y, at.z);
		npc.tag = "NPC";
		npc.layer = Character;
		Animation anim = npc.AddComponent<Animation>();
		AnimationClip walk = AnimClip("walk_AE", 1f), jump = AnimClip("jump_pose", 0.5f);
		EffectResponderImplantALRITRA.AddFootstepEvents(walk, 15, 45);
		foreach (AnimationClip clip in clips.Concat(new[] { walk, jump }))
			anim.AddClip(clip, clip.name);
		anim["walk_AE"].wrapMode = WrapMode.Loop;
		CharacterController controller = npc.AddComponent<CharacterController>();
		npc.AddComponent<Rigidbody>().isKinematic = true;
		DemoRoamingNPCMotorALRITRA roaming = npc.AddComponent<DemoRoamingNPCMotorALRITRA>();
		roaming.walkAnimation = walk;
		roaming.jumpPoseAnimation = jump;

		Transform spine = Chain(npc.transform, "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1", new Vector3(0, 1.1f, 0));
		spine.gameObject.AddComponent<COIImplantBaseALRITRA>();
		Chain(npc.transform, "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 L Thigh/Bip001 L Calf/Bip001 L Foot", new Vector3(-0.15f, 0.1f, 0));
		Chain(npc.transform, "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 R Thigh/Bip001 R Calf/Bip001 R Foot", new Vector3(0.15f, 0.1f, 0));
		Obj("Base Anchor", npc.transform);
		Painted(Add<MeshRenderer>("Mesh", npc.transform)).gameObject.layer = Character;
		GameObject body = Obj("Body", npc.transform, 0, 1, 0);
		body.layer = Character;
		CapsuleCollider capsule = body.AddComponent<CapsuleCollider>();
		capsule.isTrigger = true;

		EffectResponderImplantALRITRA implant = npc.AddComponent<EffectResponderImplantALRITRA>();
		implant.characterCollider = controller;
		body.AddComponent<EffectResponderImplantProxyALRITRA>().effectResponderImplant = implant;
		npc.AddComponent<SelectableObjectImplantALRITRA>();
		npc.AddComponent<ForceableConstructorImplant>().physicalCollider = capsule;
		return npc;
	}

	static void Waypoints(string name, params Vector3[] at)
	{
		DemoWaypointGroupALRITRA group = Add<DemoWaypointGroupALRITRA>(name);
		group.tag = "WaypointGroup";
		foreach (Transform point in Points("Waypoint", group.transform, at)) point.tag = "Waypoint";
	}

	// A responder prototype: a prefab that the implant copies for each effect it begins.
	static EffectResponderALRITRA Responder<T>(string effectName, Action<T> setup = null) where T : EffectResponderALRITRA
	{
		return Prefab(effectName + " Responder", go =>
		{
			T responder = go.AddComponent<T>();
			responder.effectName = effectName;
			if (setup != null) setup(responder);
		}).GetComponent<T>();
	}

	// More responder prototypes on an actor's implant.
	static void More(GameObject actor, params EffectResponderALRITRA[] responders)
	{
		EffectResponderImplantALRITRA implant = actor.GetComponent<EffectResponderImplantALRITRA>();
		EffectResponderALRITRA[] all = implant.effectResponders;
		Array.Resize(ref all, all.Length + responders.Length);
		responders.CopyTo(all, all.Length - responders.Length);
		implant.effectResponders = all;
	}

	// The source is the demo's player when none is given.
	static DemoEffectLauncherALRITRA Launcher(string title, GameObject prefab, Targeting targeting, bool sourceResponderRequired = true, GameObject source = null)
	{
		DemoEffectLauncherALRITRA launcher = Add<DemoEffectLauncherALRITRA>(title);
		launcher.effectInfo.title = title;
		launcher.launchThisEffect = prefab.GetComponent<NamedEffectALRITRA>();
		launcher.targeting = targeting;
		launcher.sourceResponderRequired = sourceResponderRequired;
		launcher.effectSource = source;
		return launcher;
	}

	static void Bar(DemoInterfaceManagerALRITRA demo, string name, string barName, params DemoActionALRITRA[] actions)
	{
		DemoButtonBarALRITRA bar = Add<DemoButtonBarALRITRA>(name, demo.transform);
		bar.barName = barName;
		bar.actions = actions;
		foreach (DemoActionALRITRA action in actions) action.transform.SetParent(bar.transform, false);
	}

	// The bones along a path under root (made where missing), the last one at 'at' from its parent.
	static Transform Chain(Transform root, string path, Vector3 at)
	{
		Transform t = root;
		foreach (string bone in path.Split('/'))
			t = t.Find(bone) ?? Obj(bone, t).transform;
		t.localPosition = at;
		return t;
	}

	static AnimationClip AnimClip(string name, float length, bool loop = false)
	{
		AnimationClip clip = Asset<AnimationClip>(name);
		clip.length = length;
		clip.isLooping = loop;
		return clip;
	}
}
