/*
 * Drives the effects demo's Misc bar with clicks, key presses and simulated time, then checks by
 * object path and effect count that each spell or marker appears, follows its target and is gone
 * once its time is up. Every test first calls StartOn("Misc"), which loads the demo and pages to
 * that bar, so the digit keys fire that bar's spells. A click either selects an NPC or places a
 * free-targeted cast. Each assertion reads the scene at one simulated moment, so the order of
 * Click, Key and Engine.Run calls and their durations decide what a check sees.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The Misc bar's spells and the selection markers through the effects demo as the example builds
// it: burning, free-targeted explosions, missiles and spawns, dematerializing, bootprints.
public class EffectsMiscTests : EffectsSceneTest
{
	/// <summary>
	/// Distance between two points using only x and z, so a difference in height does not count;
	/// for (0,5,0) and (3,0,4) it gives 5.
	/// </summary>
	static float Flat(Vector3 a, Vector3 b)
	{
		return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z));
	}

	[Fact]
	public void TheSelectionMarkerFollowsTheSelectedTarget()
	{
		StartOn("Misc");
		// Selecting an NPC should put one selection effect on its implant, and after 0.2 seconds
		// the marker still has its reveal child.
		Click("Constructor B");
		Engine.Run(0.2f);
		Assert.Equal(1, Implant("Constructor B").GetActiveEffectCountByName("Basic Selectron"));
		Assert.NotNull(GameObject.Find("Selectron (main)/Reveal Zodiac"));
		// Two more seconds end the reveal part while the marker stays: it sits on the target's
		// base anchor, and its aim node is within 0.1 of the spine bone.
		Engine.Run(2f);
		Transform marker = GameObject.Find("Selectron (main)").transform;
		Assert.Equal(GameObject.Find("Constructor B/Base Anchor").transform.position, marker.position);
		Vector3 centre = GameObject.Find("Constructor B/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1").transform.position;
		Assert.True(Vector3.Distance(centre, marker.Find("Aim Node").position) < 0.1f);
		Assert.Null(GameObject.Find("Selectron (main)/Reveal Zodiac"));
		// Selecting another NPC moves the effect: the old implant drops to zero and the new one
		// gets one. A separate deselect marker glows, and Assert.Single checks every Transform so
		// that only one main marker exists.
		Click("Constructor C");
		Engine.Run(0.2f);
		Assert.Equal(0, Implant("Constructor B").GetActiveEffectCountByName("Basic Selectron"));
		Assert.Equal(1, Implant("Constructor C").GetActiveEffectCountByName("Basic Selectron"));
		Assert.NotNull(GameObject.Find("Selectron (deselect)/Glow"));
		Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Selectron (main)");
		// One second is enough for the deselect marker to be gone.
		Engine.Run(1f);
		Assert.Null(GameObject.Find("Selectron (deselect)"));
	}

	[Fact]
	public void BurningFalloutAndUpInFlamesBurnTheSelectedNpcThenEnd()
	{
		StartOn("Misc");
		Click("Constructor B");
		// Key 1 on this bar casts at the selected NPC. The test expects one character effect on
		// the implant, the children Flame0 to Flame2 on the spine bone's position, and a status
		// label naming the target.
		Key(KeyCode.Alpha1);
		Engine.Run(0.5f);
		Assert.Equal(1, Implant("Constructor B").GetActiveEffectCountByName("Basic Character"));
		Assert.Equal(3, Enumerable.Range(0, 3).Count(i => GameObject.Find("Burning Fallout(Clone)/Flame" + i) != null));
		Assert.Equal(GameObject.Find("Constructor B/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1").transform.position,
			GameObject.Find("Burning Fallout(Clone)").transform.position);
		Assert.Contains("label: Launched Burning Fallout targeting Constructor B", GUI.Drawn);
		// By about four seconds in all, both the fallout and its character effect are gone.
		Engine.Run(3.5f);
		Assert.Null(GameObject.Find("Burning Fallout(Clone)"));
		Assert.Equal(0, Implant("Constructor B").GetActiveEffectCountByName("Basic Character"));
		// Up In Flames, from the Burning bar, kills: the flames follow the ragdoll until they end.
		while (!GUI.Drawn.Contains("button: Burning:")) Key(KeyCode.PageUp);
		// After the loop above has paged to the Burning bar, key 1 there should remove the NPC,
		// leave a ragdoll clone and put the flames on the ragdoll's pelvis.
		Key(KeyCode.Alpha1);
		Engine.Run(3.5f);
		Assert.Null(GameObject.Find("Constructor B"));
		Transform corpse = GameObject.Find("Constructor Ragdoll(Clone)").transform;
		Assert.Equal(corpse.Find("Bip001/Bip001 Pelvis").position, GameObject.Find("Up In Flames(Clone)").transform.position);
		// The corpse fades away with its dispose effect before it goes.
		Assert.Same(corpse.gameObject, GameObject.Find("Dematerialize(Clone)").GetComponent<Dematerialize>().effectTarget);
		// Six more seconds cover the flames, the ragdoll and the dematerialize effect all ending.
		Engine.Run(6f);
		Assert.Null(GameObject.Find("Up In Flames(Clone)"));
		Assert.Null(GameObject.Find("Constructor Ragdoll(Clone)"));
		Assert.Null(GameObject.Find("Dematerialize(Clone)"));
	}

	[Fact]
	public void FreeTargetedExplosionAndOrbStartAtTheClick()
	{
		StartOn("Misc");
		// Key 2 starts free targeting: the free-target marker and the target zodiac exist before
		// any click.
		Key(KeyCode.Alpha2);
		Engine.Run(0.1f);
		Assert.NotNull(GameObject.Find("Free Target Selectron(Clone)"));
		Assert.NotNull(GameObject.Find("Selectron (main)/Target Zodiac"));
		Vector3 feet = GameObject.Find("Constructor A").transform.position;
		Click("Constructor A");
		// The explosion lands within 0.2 of the clicked NPC's feet, measured by Flat so that only
		// x and z are compared.
		Assert.True(Flat(feet, GameObject.Find("Fiery Explosion(Clone)").transform.position) < 0.2f);
		Assert.NotNull(GameObject.Find("Fiery Explosion(Clone)/Shock Ring"));
		// The click is expected to clear both the targeting anchor and the free-target marker.
		Assert.Null(GameObject.Find("Rollover Selection Manager/Free Targeting Anchor"));
		Assert.Null(GameObject.Find("Free Target Selectron(Clone)"));
		Engine.Run(1.5f);
		Assert.Null(GameObject.Find("Fiery Explosion(Clone)"));
		// A missile free-targeted starts at the click and seeks a random NPC.
		Key(KeyCode.Alpha3);
		Engine.Run(0.1f);
		feet = GameObject.Find("Constructor C").transform.position;
		Click("Constructor C");
		FieryOrb orb = GameObject.Find("Fiery Orb(Clone)").GetComponent<FieryOrb>();
		// The orb is checked within 0.5 of the clicked NPC's feet. Its target only has to carry
		// the NPC tag; it does not have to be the clicked NPC.
		Assert.True(Flat(feet, orb.transform.position) < 0.5f);
		Assert.Equal("NPC", orb.effectTarget.tag);
		// It bursts on its target, or fizzles out at most five seconds on, into an explosion.
		for (int i = 0; i < 300 && GameObject.Find("Fiery Orb(Clone)") != null; i++) Engine.Step(0.02f);
		// The loop above steps 0.02 seconds at most 300 times, which is 6 seconds and covers the
		// five-second limit. By then the orb must be gone and an explosion in its place.
		Assert.Null(GameObject.Find("Fiery Orb(Clone)"));
		Assert.NotNull(GameObject.Find("Fiery Explosion(Clone)"));
		Engine.Run(1f);
		Assert.Null(GameObject.Find("Fiery Explosion(Clone)"));
	}

	[Fact]
	public void DematerializeSwapsTheTargetsMaterialAndPutsItBack()
	{
		StartOn("Misc");
		Click("Constructor B");
		// The renderer's material is read before casting so that Assert.Same can later check the
		// very same instance.
		Renderer mesh = GameObject.Find("Constructor B/Mesh").GetComponent<Renderer>();
		Material own = mesh.material;
		Key(KeyCode.Alpha4);
		Engine.Run(0.5f);
		// Half a second in, the renderer carries a Dematerialize clone material whose tint alpha
		// is mid-fade, between 0.1 and 0.9.
		Assert.Equal("Dematerialize(Clone)", mesh.material.name);
		Assert.InRange(mesh.material.GetColor("_TintColor").a, 0.1f, 0.9f);
		// By two seconds the original material object is back, the renderer is enabled and the
		// effect is gone.
		Engine.Run(1.5f);
		Assert.Same(own, mesh.material);
		Assert.True(mesh.enabled);
		Assert.Null(GameObject.Find("Dematerialize(Clone)"));
	}

	[Fact]
	public void ObjectSpawnMaterializesRisesAndDematerializesAway()
	{
		StartOn("Misc");
		// Key 6 followed by a click spawns a crate, which wears a Materialize material half a
		// second after the click.
		Key(KeyCode.Alpha6);
		Engine.Run(0.1f);
		Click("Constructor A");
		Engine.Run(0.5f);
		GameObject crate = GameObject.Find("Summoned Crate(Clone)");
		Assert.Equal("Materialize(Clone)", crate.GetComponent<Renderer>().material.name);
		// At 3.2 seconds after the click the crate is above y 2.5, the spawn effect is gone and a
		// Dematerialize material has taken over. Two more seconds remove both.
		Engine.Run(2.7f);
		Assert.True(crate.transform.position.y > 2.5f);
		Assert.Null(GameObject.Find("Basic Object Spawn(Clone)"));
		Assert.Equal("Dematerialize(Clone)", crate.GetComponent<Renderer>().material.name);
		Engine.Run(2f);
		Assert.Null(GameObject.Find("Summoned Crate(Clone)"));
		Assert.Null(GameObject.Find("Dematerialize(Clone)"));
	}

	[Fact]
	public void BootprintsFollowThePlayersWalkAndRunThenItJumps()
	{
		StartOn("Misc");
		// Key 5 puts bootprints on the player robot itself, with no selection needed.
		Key(KeyCode.Alpha5);
		Engine.Run(0.2f);
		Assert.Equal(1, Implant("MageRobot").GetActiveEffectCountByName("Basic Bootprints"));
		// A walk, Vertical held: each step of the walk clip prints, behind the robot.
		Transform robot = GameObject.Find("MageRobot").transform;
		// Holding Vertical for 2 seconds walks the robot to z between 3 and 4. The test expects
		// four step prints, with the left print more than a unit behind the robot.
		Input.SetAxis("Vertical", 1);
		Engine.Run(2f);
		Assert.InRange(robot.position.z, 3f, 4f);
		Assert.Equal(4, Object.FindObjectsOfType<BBP_StepFX>().Length);
		Projector left = GameObject.Find("Basic Bootprints(Clone)/LF Footstep FX/Bootprint").GetComponent<Projector>();
		Assert.True(left.transform.position.z < robot.position.z - 1f);
		// The left print's projector has an aspect ratio of -1 and the right print's has 1.
		Assert.Equal(-1f, left.aspectRatio);
		Assert.Equal(1f, GameObject.Find("Basic Bootprints(Clone)/RT Footstep FX/Bootprint").GetComponent<Projector>().aspectRatio);
		Assert.NotNull(GameObject.Find("Basic Bootprints(Clone)/RT Footstep FX/Bootprint QZ"));
		// The prints fade, then go.
		EffectTimingALRITRA fade = left.GetComponent<EffectTimingALRITRA>();
		// Fade level is sampled while walking; after stopping for a second it must be lower. 3.5
		// more seconds clear every step print while the bootprints effect itself stays.
		float shown = fade.fadeLevel;
		Input.SetAxis("Vertical", 0);
		Engine.Run(1f);
		Assert.True(fade.fadeLevel < shown);
		Engine.Run(3.5f);
		Assert.Empty(Object.FindObjectsOfType<BBP_StepFX>());
		Assert.NotNull(GameObject.Find("Basic Bootprints(Clone)"));
		// Running, LeftShift held too: the run clip's steps print and the walk clip's don't.
		Input.PressKey(KeyCode.LeftShift, true);
		Input.SetAxis("Vertical", 1);
		Engine.Run(2f);
		Assert.InRange(robot.position.z, 11f, 12f);
		Assert.Equal(7, Object.FindObjectsOfType<BBP_StepFX>().Length);
		// A jump from the run goes through the Jump state and back.
		Animator mecanim = robot.GetComponent<Animator>();
		// Right after Space the Animator is in Jump, compared by the hash of the state's full
		// path, and one second later it is back in Locomotion.
		Key(KeyCode.Space);
		Assert.Equal(Animator.StringToHash("Base Layer.Jump"), mecanim.GetCurrentAnimatorStateInfo(0).nameHash);
		Engine.Run(1f);
		Assert.Equal(Animator.StringToHash("Base Layer.Locomotion"), mecanim.GetCurrentAnimatorStateInfo(0).nameHash);
	}

	[Fact]
	public void EarthquakeRompOnThePlayerPausesItsBootprintsUntilItEnds()
	{
		StartOn("Misc");
		// Key 5 adds bootprints, PageDown moves to the next bar and key 1 there casts the
		// earthquake romp; the bar change decides what key 1 fires.
		Key(KeyCode.Alpha5);
		Key(KeyCode.PageDown);
		Key(KeyCode.Alpha1);
		// A walk: its own step quakes go off at the footfalls, the bootprints don't.
		Input.SetAxis("Vertical", 1);
		Engine.Run(2f);
		// Count totals Transforms by name, so at least two step quakes of either foot must exist
		// while no step prints do.
		Assert.True(Count("EQR Step FX (LF)") + Count("EQR Step FX (RT)") >= 2);
		Assert.Empty(Object.FindObjectsOfType<BBP_StepFX>());
		// At 13 seconds the romp has ended, and one more second of walking brings step prints
		// back.
		Engine.Run(11f);
		Assert.Null(GameObject.Find("Earthquake Romp(Clone)"));
		Engine.Run(1f);
		Assert.NotEmpty(Object.FindObjectsOfType<BBP_StepFX>());
	}
}
