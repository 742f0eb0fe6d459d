using System.Linq;
using UnityEngine;
using Xunit;

// The effects demo's jobs through its scene as the example builds it: the player's MageRobot
// launches the spells of the demo's button bars onto the roaming Constructor NPCs.
public class EffectsDemoTests : EffectsSceneTest
{
	[Fact]
	public void ClickSelectsAndHighlightsATargetUnlessHeldTooLong()
	{
		StartDemo();
		GameObject b = Click("Constructor B");
		Assert.Same(b, RolloverSelectionManagerALRITRA.GetSelectedObject());
		int rollover = LayerMask.NameToLayer("Rollover");
		Assert.Equal(rollover, b.transform.Find("Mesh").gameObject.layer);
		GameObject c = Click("Constructor C");
		Assert.Same(c, RolloverSelectionManagerALRITRA.GetSelectedObject());
		Assert.Equal(LayerMask.NameToLayer("Character"), b.transform.Find("Mesh").gameObject.layer);
		// A press held half a second is a drag, not a selection.
		Click("Constructor A", 0.6f);
		Assert.Same(c, RolloverSelectionManagerALRITRA.GetSelectedObject());
	}

	[Fact]
	public void LaunchesThatCannotGoSaySo()
	{
		StartDemo();
		const string noTarget = "label: Launch failed: effect requires a target but no target is currently selected.";
		Assert.False(Drawn(noTarget));
		Key(KeyCode.Alpha1);
		Engine.Step(0.02f);
		Assert.True(Drawn(noTarget));
		Assert.Null(GameObject.Find("Earthquake Romp(Clone)"));
		// A second launch during the first one's warm-up is refused.
		Key(KeyCode.Alpha3);
		Engine.Run(0.2f);
		Key(KeyCode.Alpha4);
		Engine.Step(0.02f);
		Assert.True(Drawn("label: Launch failed: EffectSource is already launching another effect."));
		Assert.Null(GameObject.Find("Mage Casting Aura(Clone)"));
	}

	[Fact]
	public void EarthquakeRompStompsAndStepsUnderTheTargetThenEnds()
	{
		StartDemo();
		GameObject a = Click("Constructor A");
		Key(KeyCode.Alpha1);
		Engine.Run(0.2f);
		Animator robot = GameObject.Find("MageRobot").GetComponent<Animator>();
		Assert.True(robot.GetBool("ForwardRoll"));
		Assert.True(GameObject.Find("MageRobot").GetComponent<MageRobotController>().IsSuspended());
		Assert.Equal(1, Implant("Constructor A").GetActiveEffectCountByName("Earthquake Romp SC"));
		Engine.Run(1.2f);
		// The caster's stomp grunts: the player's parameters as a target (no grunts) don't reach it.
		Assert.True(GameObject.Find("EQR Stomp FX (caster)").GetComponent<EQR_StompFX>().grunting);
		Assert.NotNull(GameObject.Find("EQR Stomp FX"));
		Assert.False(GameObject.Find("MageRobot").GetComponent<MageRobotController>().IsSuspended());
		// The target's walk sets off a step quake at each footfall.
		Engine.Run(2f);
		Assert.True(Count("EQR Step FX (LF)") + Count("EQR Step FX (RT)") >= 2);
		Assert.True(Drawn("label: Launched Earthquake Romp targeting Constructor A"));
		Engine.Run(10f);
		Assert.Null(GameObject.Find("Earthquake Romp(Clone)"));
		Assert.Equal(0, Implant("Constructor A").GetActiveEffectCountByName("Earthquake Romp SC"));
		Assert.Null(GameObject.Find("Earthquake Romp SC Responder(Clone)"));
	}

	[Fact]
	public void FlameBroilThrowsAFireballThatHitsTheTarget()
	{
		StartDemo();
		Click("Constructor C");
		Key(KeyCode.Alpha2);
		Engine.Run(0.2f);
		Assert.NotNull(GameObject.Find("FB Conjuring FX/Zodiac"));
		Assert.Equal(4, Count("Flames"));
		Engine.Run(1.5f);
		Assert.True(GameObject.Find("MageRobot").GetComponent<Animator>().GetBool("Wave"));
		Transform orb = GameObject.Find("Fiery Orb(Clone)").transform;
		Assert.Equal(GameObject.Find("Right_Wrist_Joint_01").transform.position, orb.position);
		Engine.Run(2f);
		Assert.NotNull(GameObject.Find("Fiery Explosion(Clone)"));
		Assert.Equal(1, Implant("Constructor C").GetActiveEffectCountByName("Flame Broil Impact"));
		Engine.Run(3f);
		Assert.Null(GameObject.Find("Flame Broil(Clone)"));
		Assert.Null(GameObject.Find("Fiery Orb(Clone)"));
		Assert.Equal(0, Implant("Constructor C").GetActiveEffectCountByName("Flame Broil Impact"));
	}

	[Fact]
	public void ConstructorBCastsTheSpellsBarsSpellsWithItsCastingEffects()
	{
		StartDemo();
		Click("Constructor C");
		GameObject b = GameObject.Find("Constructor B");
		Transform hand = b.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand");
		// Earthquake Romp: held in its summoning idle for the pause, then it stomps where it stands.
		Key(KeyCode.Alpha5);
		Engine.Run(0.3f);
		Assert.True(b.GetComponent<Animation>().IsPlaying("idle_summoning"));
		Assert.True(b.GetComponent<DemoRoamingNPCMotorALRITRA>().IsSuspended());
		Engine.Run(0.3f);
		Assert.True(Vector3.Distance(b.transform.position, GameObject.Find("EQR Stomp FX (caster)").transform.position) < 0.5f);
		Assert.Equal(1, Implant("Constructor C").GetActiveEffectCountByName("Earthquake Romp SC"));
		// Flame Broil: the conjuring at its feet, the fireball in its lifted hand, then at the target.
		Key(KeyCode.Alpha6);
		Engine.Run(0.7f);
		Assert.True(Vector3.Distance(b.transform.position, GameObject.Find("FB Conjuring FX").transform.position) < 0.5f);
		Engine.Run(1.4f);
		Assert.Equal(hand.position, GameObject.Find("Fiery Orb(Clone)").transform.position);
		Engine.Run(1.5f);
		Assert.Equal(1, Implant("Constructor C").GetActiveEffectCountByName("Flame Broil Impact"));
		// Ring of Fire: a flame in its raised hand, then the ring around it.
		Key(KeyCode.Alpha7);
		Engine.Run(0.8f);
		Assert.Equal(hand.position, GameObject.Find("ROF Casting (Constructor)/Hand Flame").transform.position);
		Engine.Run(1.5f);
		Assert.True(Vector3.Distance(b.transform.position, GameObject.Find("ROF FireRing FX").transform.position) < 1f);
		Engine.Run(12f);
		Assert.Null(GameObject.Find("ROF Casting (Constructor)"));
		Assert.Null(GameObject.Find("Ring Of Fire(Clone)"));
		Assert.False(b.GetComponent<DemoRoamingNPCMotorALRITRA>().IsSuspended());
	}

	[Fact]
	public void TheTemplateNpcIsKnockedAboutCastsAndBurnsToDeath()
	{
		StartDemo();
		// Before the first bar, the last: Characters.
		Key(KeyCode.PageUp);
		GameObject npc = GameObject.Find("Template NPC");
		// The player's stomp on itself throws the NPC off its feet, and it walks on where it lands.
		Key(KeyCode.Alpha1);
		Engine.Run(0.7f);
		Assert.True(npc.GetComponent<DemoRoamingNPCMotorALRITRA>().IsSuspended());
		Assert.True(npc.transform.position.y > 0.05f);
		Engine.Run(1f);
		Assert.False(npc.GetComponent<DemoRoamingNPCMotorALRITRA>().IsSuspended());
		Assert.True(npc.GetComponent<Rigidbody>().isKinematic);
		// It casts Flame Broil at the selected NPC, the fireball at its feet until released.
		Click("Constructor C");
		Key(KeyCode.Alpha5);
		Engine.Run(1.6f);
		Assert.True(Implant("Template NPC").InWarmupPhase());
		Assert.Equal(npc.transform.position, GameObject.Find("Fiery Orb(Clone)").transform.position);
		Engine.Run(2.2f);
		Assert.False(Implant("Template NPC").InWarmupPhase());
		Assert.Equal(1, Implant("Constructor C").GetActiveEffectCountByName("Flame Broil Impact"));
		// Selected and set on fire, it dies.
		Click("Template NPC");
		Engine.Run(0.2f);
		Assert.Equal(1, Implant("Template NPC").GetActiveEffectCountByName("Basic Selectron"));
		Key(KeyCode.PageDown);
		Key(KeyCode.PageDown);
		Key(KeyCode.Alpha1);
		Engine.Run(1.5f);
		Assert.True(Drawn("label: Template NPC, killed by fire"));
		Engine.Run(2f);
		Assert.Null(GameObject.Find("Template NPC"));
	}

	[Fact]
	public void AHarmlessBurnStopsConstructorAForAWhileAndLeavesItAlive()
	{
		StartDemo();
		Key(KeyCode.PageDown);
		GameObject a = Click("Constructor A");
		Key(KeyCode.Alpha1);
		Engine.Run(1.5f);
		Assert.True(a.GetComponent<DemoRoamingNPCMotorALRITRA>().IsSuspended());
		Assert.True(a.GetComponent<Animation>().IsPlaying("idle"));
		Engine.Run(2f);
		Assert.False(a.GetComponent<DemoRoamingNPCMotorALRITRA>().IsSuspended());
		Engine.Run(6f);
		Assert.Null(GameObject.Find("Up In Flames(Clone)"));
		Assert.NotNull(GameObject.Find("Constructor A"));
		Assert.Null(GameObject.Find("Constructor Ragdoll(Clone)"));
	}

	[Fact]
	public void RingOfFireSwirlsOutAndBurnsTheNpcsItCatches()
	{
		StartDemo();
		Key(KeyCode.Alpha3);
		Engine.Run(1.5f);
		Assert.Equal(14, Enumerable.Range(0, 14).Count(i => GameObject.Find("FireCluster " + i) != null));
		Assert.NotNull(GameObject.Find("ROF FireRing FX/Mob Burner"));
		// Whoever is inside at the first check, a second after the ring forms, has crossed it.
		Engine.Run(1f);
		Assert.Contains(new[] { "Constructor A", "Constructor B", "Constructor C" }, npc => Implant(npc).GetActiveEffectCountByName("Up In Flames") == 1);
		Assert.NotNull(GameObject.Find("Up In Flames(Clone)"));
		Engine.Run(13f);
		Assert.Null(GameObject.Find("ROF FireRing FX"));
		Assert.Null(GameObject.Find("Ring Of Fire(Clone)"));
		Assert.Null(GameObject.Find("Ring Of Fire Responder(Clone)"));
	}

	[Fact]
	public void MageCastingAuraShowsItsBarForTheCastingTime()
	{
		StartDemo();
		Key(KeyCode.Alpha4);
		Engine.Run(1.5f);
		Assert.Contains(GUI.Drawn, line => line.StartsWith("label: Casting 4"));
		Engine.Run(2f);
		Assert.DoesNotContain(GUI.Drawn, line => line.StartsWith("label: Casting"));
		Assert.Null(GameObject.Find("Mage Casting Aura(Clone)"));
		Assert.Null(GameObject.Find("MCA Casting FX"));
	}

	[Fact]
	public void InterruptButtonEndsTheWarmupAndTheSpell()
	{
		StartDemo();
		Key(KeyCode.Alpha3);
		Engine.Run(1f);
		Assert.True(Drawn("button: Interrupt Effect."));
		Assert.NotNull(GameObject.Find("ROF FireRing FX"));
		GUI.Click("Interrupt Effect.");
		Engine.Run(0.1f);
		Assert.Null(GameObject.Find("Ring Of Fire(Clone)"));
		Assert.Null(GameObject.Find("ROF FireRing FX"));
		Assert.False(Implant("MageRobot").InWarmupPhase());
		Assert.False(Drawn("button: Interrupt Effect."));
		Assert.True(Drawn("label: Effect Warmup Interrupted: [Ring Of Fire]"));
	}

	// The pointer resting on a control of the bar opens the info box: the button's effect, the bar,
	// the help.
	[Fact]
	public void HoveringTheBarShowsTheInfoOfWhatThePointerRestsOn()
	{
		StartDemo();
		Hover("1");
		Assert.True(Drawn("textarea: Earthquake Romp\n\nButton 1"));
		Hover("Spells:");
		Assert.True(Drawn("textarea: Spells\n\n[Current Bar Description Goes Here]"));
		Hover("A little help.");
		Assert.True(Drawn("textarea: HELP\n\n" + GameObject.Find("Demo Interface").GetComponent<DemoInterfaceManagerALRITRA>().helpDescription.text));
	}

	static void Hover(string control)
	{
		Assert.True(GUI.Hover(control));
		Engine.Step(0.02f);
		Engine.Step(0.02f);
	}

	[Fact]
	public void PageKeysTurnTheBarsBothWays()
	{
		StartDemo();
		Assert.True(Drawn("button: Spells:"));
		Key(KeyCode.PageDown);
		Engine.Step(0.02f);
		Assert.True(Drawn("button: Burning:"));
		Assert.True(Drawn("label: Switching to Burning effects"));
		Key(KeyCode.PageUp);
		Engine.Step(0.02f);
		Assert.True(Drawn("button: Spells:"));
		// Before the first bar comes the last.
		Key(KeyCode.PageUp);
		Engine.Step(0.02f);
		Assert.True(Drawn("button: Characters:"));
	}

	[Fact]
	public void TCyclesTheTimeScaleAndHHidesTheGui()
	{
		StartDemo();
		float[] scales = { 0f, 0.5f, 0f, 1f };
		foreach (float scale in scales)
		{
			Key(KeyCode.T);
			Assert.Equal(scale, Time.timeScale);
			Engine.Run(1f);
			Assert.True(Drawn("label: Time.timeScale = " + scale));
			// The frame rate shown stays a number, paused frames or not.
			Assert.DoesNotContain(GUI.Drawn, line => line.Contains("NaN"));
		}
		Key(KeyCode.H);
		Assert.Empty(GUI.Drawn);
		Key(KeyCode.H);
		Assert.True(Drawn("button: Spells:"));
	}
}
