// The effects demo's other spell prefabs and the selection markers, as the Unity editor held them:
// Burning Fallout, a Fiery Orb of its own, Dematerialize, Basic Bootprints, Basic Object Spawn, the
// dust that the ground throws up, and the selectrons that mark the selected target and the
// free-targeting point. Blank placeholder art.
using System;
using UnityEngine;
using static Kit;

public static partial class EffectsSpells
{
	// Flames that wander about the target's middle for a few seconds.
	public static GameObject BurningFallout()
	{
		return Prefab("Burning Fallout", go =>
		{
			go.AddComponent<BurningFallout>().effectName = "Burning Fallout";
			for (int i = 0; i < 3; i++)
			{
				BFO_OscillatingFlame flame = Leaf<BFO_OscillatingFlame>(go.transform, "Flame" + i, 5f, typeof(ParticleSystem));
				flame.oscillateMin_range_x = flame.oscillateMin_range_z = new Vector2(-0.3f, -0.1f);
				flame.oscillateMax_range_x = flame.oscillateMax_range_z = new Vector2(0.1f, 0.3f);
				flame.oscillateMax_range_y = new Vector2(0.2f, 0.5f);
				flame.GetComponent<ParticleSystem>().startLifetime = 0.5f;
			}
		});
	}

	// A Fiery Orb on its own: it seeks its target as soon as it starts and bursts into a Fiery Explosion.
	public static GameObject SeekingFieryOrb()
	{
		FieryOrb orb = FieryOrb();
		orb.GetComponent<SeekerDriveALRITRA>().waitForLaunchMessage = false;
		orb.impactPrefabs.primary = orb.impactPrefabs.secondary = orb.impactPrefabs.fizzle = FieryExplosion();
		orb.hideChildEffects = true;
		return orb.gameObject;
	}

	// Swaps the target's swappable materials for the flavour's, fading them with the visibility curve
	// (out by default), and hides them at the end when asked.
	public static GameObject Dematerialize(string name = "Dematerialize", bool hideWhenDone = false, AnimationCurve fade = null)
	{
		return Prefab(name, go =>
		{
			Dematerialize spell = go.AddComponent<Dematerialize>();
			spell.effectName = name;
			spell.effectParameters.duration = 1.5f;
			spell.effectParameters.flavorString = name;
			DMTZ_Dematerialize swap = Leaf<DMTZ_Dematerialize>(go.transform, "Swap And Fade", 1.5f);
			swap.materialsToModify = new[] { new MaterialSwapAgentALRITRA.MaterialsToModify() };
			swap.hideRenderersWhenDone = hideWhenDone;
			if (fade != null) swap.GetComponent<DurationTimingALRITRA>().visibilityCurve = fade;
		});
	}

	// A renderer whose material the named flavours swap for their own (faded through "_TintColor").
	public static void Swappable(GameObject go, params string[] flavors)
	{
		SwappableMaterialImplantALRITRA swappable = go.AddComponent<SwappableMaterialImplantALRITRA>();
		swappable.flavorMappings = Array.ConvertAll(flavors, flavor => new SwappableMaterialImplantALRITRA.FlavorToMaterialMapping
		{
			flavorMaterial = Asset<Material>(flavor), flavorString = flavor, shaderProperty = "_TintColor"
		});
	}

	// Bootprints at the wearer's footfalls.
	public static GameObject BasicBootprints()
	{
		return Prefab("Basic Bootprints", go =>
		{
			BasicBootprints spell = go.AddComponent<BasicBootprints>();
			spell.effectName = "Basic Bootprints";
			spell.effectParameters.planarZodiacs = true;
		});
	}

	// The MageRobot's feet for Basic Bootprints: a print, its planar twin and a footfall sound.
	public static void BootprintFeet(BBP_TargetResponder_MageRobot feet)
	{
		BBP_StepFX step = Prefab("BBP Step FX", go =>
		{
			go.AddComponent<BBP_StepFX>();
			Leaf<BBP_StepFX_Bootprint>(go.transform, "Bootprint", 4f, typeof(Projector));
			Mesh quad = Asset<Mesh>("quad");
			quad.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
			Leaf<BBP_StepFX_Bootprint_QZ>(go.transform, "Bootprint QZ", 4f, typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshFilter>().mesh = quad;
			Leaf<BBP_StepFX_Footfall>(go.transform, "Footfall", 0f, typeof(AudioSource)).footfallClips = Clips("footfall", 2);
		}).GetComponent<BBP_StepFX>();
		feet.leftFootProperties.footstepFX = feet.rightFootProperties.footstepFX = step;
		feet.leftFootProperties.footAnglesOffset = feet.rightFootProperties.footAnglesOffset = new Vector3(0f, 90f, 0f);
	}

	// The dust that the ground throws up where something lands hard on it.
	public static EffectGroupALRITRA TerrainDust()
	{
		return Prefab("Terrain Dust", go =>
		{
			go.AddComponent<EffectGroupALRITRA>();
			Leaf<ParticleSystemALRITRA>(go.transform, "Dust", 1f, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 1f;
		}).GetComponent<EffectGroupALRITRA>();
	}

	// A crate that fades in where it is spawned, rises, and fades out at the end of its lifetime.
	public static GameObject BasicObjectSpawn()
	{
		return Prefab("Basic Object Spawn", go =>
		{
			BasicObjectSpawn spell = go.AddComponent<BasicObjectSpawn>();
			spell.effectName = "Basic Object Spawn";
			spell.spawnParameters.lifetime = 3f;
			spell.spawnParameters.forceVector = Vector3.up;
			spell.spawnThisObject = Prefab("Summoned Crate", crate =>
			{
				Painted(crate.AddComponent<MeshRenderer>());
				crate.AddComponent<BoxCollider>();
				crate.AddComponent<Rigidbody>().useGravity = false;
				Swappable(crate, "Materialize", "Dematerialize");
				crate.AddComponent<EffectResponderImplantALRITRA>();
				DeMaterializeImplantALRITRA implant = crate.AddComponent<DeMaterializeImplantALRITRA>();
				implant.materializeEffect = Dematerialize("Materialize", false, AnimationCurve.EaseInOut(0f, 0f, 1.5f, 1f)).GetComponent<Dematerialize>();
				implant.dematerializeEffect = Dematerialize("Dematerialize", true).GetComponent<Dematerialize>();
			});
		});
	}

	// The selection marker: a yellow zodiac under the selected character, a reveal and a zoom as it
	// appears, and a target at its centre facing the camera; a glow where it was once deselected.
	public static BasicSelectronALRITRA BasicSelectron()
	{
		return Selectron("Basic Selectron", m =>
		{
			Lasting<SELE_YellowZodiac>(m, "Yellow Zodiac", typeof(Projector));
			Leaf<SELE_RevealZodiac>(m, "Reveal Zodiac", 0.5f, typeof(Projector));
			Leaf<SFR_Sele_ZoomZode>(m, "Zoom Zode", 0.5f, typeof(Projector));
			GameObject aim = Obj("Aim Node", m);
			aim.AddComponent<SFR_Sele_AimNode>();
			Lasting<SELE_ArcheryTarget>(aim.transform, "Archery Target", typeof(MeshRenderer));
		});
	}

	// The free-targeting indicator: a zodiac and a flame at the point under the mouse.
	public static BasicSelectronALRITRA FreeTargetSelectron()
	{
		return Selectron("Free Target Selectron", m =>
		{
			Lasting<SELE_YellowZodiac>(m, "Target Zodiac", typeof(Projector));
			Lasting<SELE_OnFire_Flame>(m, "Flame", typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 0.5f;
		});
	}

	static BasicSelectronALRITRA Selectron(string name, Action<Transform> main)
	{
		return Prefab(name, go =>
		{
			BasicSelectronALRITRA selectron = go.AddComponent<BasicSelectronALRITRA>();
			selectron.effectName = name;
			selectron.childEffects.mainPrefab = Prefab(name + " FX", m =>
			{
				m.AddComponent<SelectronGroupALRITRA>();
				main(m.transform);
			}).GetComponent<SelectronGroupALRITRA>();
			selectron.childEffects.deselectPrefab = Prefab(name + " Deselect FX", d =>
			{
				d.AddComponent<SelectronGroupALRITRA>();
				Leaf<Bloom_Sele_GlowZode>(d.transform, "Glow", 0.5f, typeof(Projector));
			}).GetComponent<SelectronGroupALRITRA>();
			selectron.childEffects.hideChildEffects = true;
		}).GetComponent<BasicSelectronALRITRA>();
	}

	// A leaf that lasts, fully shown, for as long as its group does.
	static T Lasting<T>(Transform group, string name, params Type[] parts) where T : Component
	{
		T leaf = Leaf<T>(group, name, 0f, parts);
		leaf.gameObject.AddComponent<DurationTimingALRITRA>().duration = float.PositiveInfinity;
		return leaf;
	}
}
