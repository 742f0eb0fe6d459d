using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The lightning spells of the effects demo's Lightning bar, launched as a player would: the NPC
// clicked first, then the spell's number key.
public class EffectsLightningTests : EffectsSceneTest
{
	// The demo on its Lightning bar, with the named NPC selected (none when null).
	static void StartOnLightningBar(string target)
	{
		StartOn("Lightning");
		if (target != null) Click(target);
	}

	// Runs frames until the condition holds, for at most the given seconds.
	static bool Within(float seconds, Func<bool> condition)
	{
		for (float t = 0f; t < seconds && !condition(); t += 0.02f) Engine.Step(0.02f);
		return condition();
	}

	[Fact]
	public void SparksOfTheTempestSummonsAndThrowsSparksThatStrikeTheTarget()
	{
		StartOnLightningBar("Constructor A");
		Key(KeyCode.Alpha1);
		Engine.Run(0.8f);
		Assert.True(GameObject.Find("MageRobot").GetComponent<Animator>().GetBool("ReachUp"));
		Assert.NotNull(GameObject.Find("SOTT Casting FX/Tendrils A"));
		Assert.True(GUI.Drawn.Contains("label: Launched Sparks Of The Tempest targeting Constructor A"));
		// Ignited: the missile sits in the caster's hand, and an untagged cinema camera waits to
		// follow it.
		Engine.Run(0.5f);
		Assert.Equal(GameObject.Find("Right_Wrist_Joint_01").transform.position, GameObject.Find("SOTT Missile(Clone)").transform.position);
		Assert.Equal("Untagged", GameObject.Find("Main Camera(Clone)").tag);
		Assert.True(Within(4f, () => Implant("Constructor A").GetActiveEffectCountByName("Sparks Of The Tempest Impact") == 1));
		Assert.NotNull(GameObject.Find("Lightning Impact(Clone)"));
		Engine.Run(3f);
		Assert.Null(GameObject.Find("Sparks Of The Tempest(Clone)"));
		Assert.Null(GameObject.Find("SOTT Casting FX"));
		Assert.Equal(0, Implant("Constructor A").GetActiveEffectCountByName("Sparks Of The Tempest Impact"));
		Assert.Null(GameObject.Find("Sparks Of The Tempest Responder(Clone)"));
		Engine.Run(4f);
		Assert.Null(GameObject.Find("Main Camera(Clone)"));
	}

	[Fact]
	public void AConstructorCastsSparksOfTheTempestAtThePlayer()
	{
		StartOnLightningBar(null);
		Key(KeyCode.Alpha2);
		Engine.Run(0.6f);
		GameObject caster = GameObject.Find("Constructor B");
		Assert.True(caster.GetComponent<DemoRoamingNPCMotorALRITRA>().IsSuspended());
		Assert.True(caster.GetComponent<EffectResponderImplantALRITRA>().GetEffectData("RightArmLifted", out object lifted) && (bool)lifted);
		Assert.True(Within(5f, () => Implant("MageRobot").GetActiveEffectCountByName("Sparks Of The Tempest Impact") == 1));
		// Its cinema camera, taken from its third-person camera and untagged, follows the missile.
		Assert.Equal("Untagged", GameObject.Find("Main Camera(Clone)").tag);
		Engine.Run(3f);
		Assert.Null(GameObject.Find("Sparks Of The Tempest(Clone)"));
		Assert.Equal(0, Implant("MageRobot").GetActiveEffectCountByName("Sparks Of The Tempest Impact"));
		Assert.False(caster.GetComponent<DemoRoamingNPCMotorALRITRA>().IsSuspended());
	}

	[Fact]
	public void LightningStrikeFallsOnTheTargetAndLeavesAnImpact()
	{
		StartOnLightningBar("Constructor C");
		Key(KeyCode.Alpha3);
		Engine.Run(0.1f);
		Transform strike = GameObject.Find("Lightning Strike(Clone)").transform;
		Assert.True(Vector3.Distance(strike.position, GameObject.Find("Constructor C").transform.position) < 1f);
		// The target's responder lets the strike go on: it grows and meets the ground.
		Assert.Equal(1, Implant("Constructor C").GetActiveEffectCountByName("Lightning Strike"));
		Assert.True(strike.localScale.y > 0f);
		Assert.NotNull(GameObject.Find("Lightning Impact/Scorched Earth"));
		Assert.True(GUI.Drawn.Contains("label: Launched Lightning Strike targeting Constructor C"));
		// Its bolts flash up, then die down.
		Material bolt = strike.Find("Bolt A").GetComponent<Renderer>().material;
		Assert.True(Within(0.5f, () => bolt.GetColor("_TintColor").a > 0.5f));
		Assert.True(Within(0.8f, () => bolt.GetColor("_TintColor").a < 0.2f));
		Engine.Run(3f);
		Assert.Null(GameObject.Find("Lightning Strike(Clone)"));
		Engine.Run(2f);
		Assert.Null(GameObject.Find("Lightning Impact/Scorched Earth"));
	}

	[Fact]
	public void LightningImpactFlashesAtTheTargetThenGoes()
	{
		StartOnLightningBar("Constructor B");
		Key(KeyCode.Alpha4);
		Engine.Run(0.1f);
		Assert.NotNull(GameObject.Find("Lightning Impact(Clone)/Tendrils"));
		Assert.Equal(1, Implant("Constructor B").GetActiveEffectCountByName("Lightning Impact"));
		Engine.Run(5f);
		Assert.Null(GameObject.Find("Lightning Impact(Clone)"));
	}

	[Fact]
	public void BarragesRainStrikesImpactsAndDebrisAroundTheTarget()
	{
		StartOnLightningBar("Constructor C");
		Key(KeyCode.Alpha5);
		Engine.Run(2.5f);
		Assert.InRange(Count("Lightning Strike(Clone)"), 4, 6);
		Assert.Equal(Count("Lightning Strike(Clone)") + 1, Implant("Constructor C").GetActiveEffectCountByName("Lightning Strike"));
		Engine.Run(4f);
		Assert.Equal(0, Count("Lightning Strike(Clone)"));
		Assert.Null(GameObject.Find("Lightning Strike Barrage(Clone)"));

		Key(KeyCode.Alpha6);
		Engine.Run(2.5f);
		Assert.InRange(Count("Lightning Impact(Clone)"), 4, 6);
		Engine.Run(6f);
		Assert.Equal(0, Count("Lightning Impact(Clone)"));
		Assert.Null(GameObject.Find("Lightning Impact Barrage(Clone)"));

		// The debris flies up and out, trailing.
		Key(KeyCode.Alpha7);
		Engine.Run(1f);
		Transform[] debris = UnityEngine.Object.FindObjectsOfType<SSB_BallisticDebrisUnit>().Select(u => u.transform).ToArray();
		Assert.InRange(debris.Length, 5, 8);
		Assert.All(debris, unit => Assert.True(unit.position.y > 1f && unit.Find("Trail") != null));
		// Landing, it throws up dust from the ground.
		Assert.True(Within(2f, () => GameObject.Find("Terrain (ejecta)/Dust") != null));
		Engine.Run(3f);
		Assert.Null(GameObject.Find("Ballistic Debris Barrage(Clone)"));
	}

	[Fact]
	public void ElectromanticBlastKillsTheTarget()
	{
		StartOnLightningBar("Constructor C");
		Key(KeyCode.Alpha8);
		Engine.Step(0.02f);
		Assert.NotNull(GameObject.Find("Electromantic Blast(Clone)/Ball Lightning"));
		// The deadly force swaps the target for its ragdoll.
		Assert.Null(GameObject.Find("Constructor C"));
		Assert.NotNull(GameObject.Find("Constructor Ragdoll(Clone)"));
		Engine.Run(3f);
		Assert.Null(GameObject.Find("Electromantic Blast(Clone)"));
	}
}
