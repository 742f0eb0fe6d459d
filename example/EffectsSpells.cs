// The effects demo's spell prefabs as the Unity editor held them: each builder assembles one
// spell's prefab from the spell's own component classes, its child groups and their leaves (a
// duration timing and a tech effect on the parts they drive), with blank placeholder art.
using System;
using System.Linq;
using UnityEngine;
using static Kit;

public static partial class EffectsSpells
{
	// Stomps and stepping quakes under the target's feet; the caster rolls and stomps first.
	public static GameObject EarthquakeRomp()
	{
		return Prefab("Earthquake Romp", go =>
		{
			EarthquakeRomp spell = go.AddComponent<EarthquakeRomp>();
			spell.effectName = "Earthquake Romp";
			spell.duration = 12f;
			spell.spellParameters.cameraShakes = true;
			spell.childEffects.leftFootstepFX = spell.childEffects.rightFootstepFX = EQRStep();
			spell.childEffects.landingFX = EQRStomp();
			spell.childEffects.hideChildEffects = true;
		});
	}

	static EQR_StepGroupBase EQRStep()
	{
		return Prefab("EQR Step FX", go =>
		{
			go.AddComponent<EQR_StepFX>();
			Transform g = go.transform;
			Leaf<EQR_StepFX_Cracks>(g, "Cracks", 3f, typeof(Projector));
			Leaf<EQR_StepFX_Cracks_QZ>(g, "Cracks QZ", 3f, typeof(MeshRenderer));
			Leaf<EQR_StepFX_Wave>(g, "Wave", 1f, typeof(Projector));
			Leaf<EQR_StepFX_Wave_QZ>(g, "Wave QZ", 1f, typeof(MeshRenderer));
			Leaf<EQR_StepFX_Dust>(g, "Dust", 0f, typeof(ParticleSystem));
			Leaf<EQR_StepFX_Flash>(g, "Flash", 0f, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 0.3f;
			Leaf<EQR_StepFX_Crunch>(g, "Crunch", 0f, typeof(AudioSource)).crunchClips = Clips("crunch", 3);
			Leaf<EQR_StepFX_Grunt>(g, "Grunt", 0f, typeof(AudioSource)).gruntClips = Clips("grunt", 11);
			Leaf<EQR_StepFX_Light>(g, "Light", 0.5f, typeof(Light));
			Leaf<EQR_StepFX_PerlinShake>(g, "Shake", 0.5f);
			Leaf<EQR_StepFX_Force>(g, "Force", 0f);
		}).GetComponent<EQR_StepFX>();
	}

	static EQR_StepGroupBase EQRStomp()
	{
		return Prefab("EQR Stomp FX", go =>
		{
			go.AddComponent<EQR_StompFX>();
			Transform g = go.transform;
			Leaf<EQR_StompFX_Cracks>(g, "Cracks", 5f, typeof(Projector));
			Leaf<EQR_StompFX_Cracks_QZ>(g, "Cracks QZ", 5f, typeof(MeshRenderer));
			Leaf<EQR_StompFX_Wave>(g, "Wave", 1.5f, typeof(Projector));
			Leaf<EQR_StompFX_Wave_QZ>(g, "Wave QZ", 1.5f, typeof(MeshRenderer));
			Leaf<EQR_StompFX_Dust>(g, "Dust", 0f, typeof(ParticleSystem));
			Leaf<EQR_StompFX_Flash>(g, "Flash", 0f, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 0.5f;
			Leaf<EQR_StompFX_Crunch>(g, "Crunch", 0f, typeof(AudioSource)).crunchClips = Clips("stomp crunch", 2);
			Leaf<EQR_StompFX_Grunt>(g, "Grunt", 0f, typeof(AudioSource)).gruntClips = Clips("stomp grunt", 3);
			Leaf<EQR_StompFX_Light>(g, "Light", 1f, typeof(Light));
			Leaf<EQR_StompFX_PerlinShake>(g, "Shake", 1f);
			Leaf<EQR_StepFX_Force>(g, "Force", 0f);
		}).GetComponent<EQR_StompFX>();
	}

	// A conjuring zodiac and a ring of flames at the caster, then a fireball from the caster's
	// hand to the target.
	public static GameObject FlameBroil()
	{
		return Prefab("Flame Broil", go =>
		{
			FlameBroil spell = go.AddComponent<FlameBroil>();
			spell.effectName = "Flame Broil";
			// How long a Constructor or TEMPLATE caster holds still for the cast.
			spell.castingDuration = 2f;
			spell.childEffects.conjuringPrefab = Prefab("FB Conjuring FX", c =>
			{
				c.AddComponent<FB_Conjuring>();
				Leaf<FB_Conjuring_Zodiac>(c.transform, "Zodiac", 3.5f, typeof(Projector));
				Leaf<FB_Conjuring_ZodiacQuad>(c.transform, "Zodiac QZ", 3.5f, typeof(MeshRenderer));
			}).GetComponent<FB_Conjuring>();
			spell.childEffects.fireRingPrefab = Prefab("FB FireRing FX", r =>
			{
				r.AddComponent<FB_FireRing>();
				Leaf<FB_FireRing_Zodiac>(r.transform, "Zodiac", 3.5f, typeof(Projector));
				Leaf<FB_FireRing_ZodiacQuad>(r.transform, "Zodiac QZ", 3.5f, typeof(MeshRenderer));
				for (int i = 0; i < 4; i++)
				{
					FB_FireRing_Flames flames = Leaf<FB_FireRing_Flames>(Obj("Pivot" + i, r.transform).transform, "Flames", 3.5f, typeof(ParticleSystem));
					flames.transform.localPosition = new Vector3(1.2f, 0f, 0f);
					flames.startAngle = i * 90f;
					flames.rotationRate = 90f;
				}
			}).GetComponent<FB_FireRing>();
			spell.childEffects.fireBallPrefab = FieryOrb();
			spell.childEffects.impactPrefabs.primary = spell.childEffects.impactPrefabs.secondary
				= spell.childEffects.impactPrefabs.fizzle = FieryExplosion();
			spell.childEffects.hideChildEffects = true;
		});
	}

	// A flaming missile that seeks its target when engaged.
	public static FieryOrb FieryOrb()
	{
		return Prefab("Fiery Orb", go =>
		{
			go.AddComponent<FieryOrb>().effectName = "Fiery Orb";
			SeekerDriveALRITRA drive = go.AddComponent<SeekerDriveALRITRA>();
			drive.launchSpeed = 12f;
			drive.waitForLaunchMessage = true;
			drive.fizzleConditions.maxDuration = 5f;
			go.AddComponent<SphereCollider>().isTrigger = true;
			go.AddComponent<Rigidbody>().isKinematic = true;
			Leaf<ParticleSystemALRITRA>(go.transform, "Orb Flames", 10f, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 0.5f;
		}).GetComponent<FieryOrb>();
	}

	// A blast with a shock ring on the ground.
	public static FieryExplosion FieryExplosion()
	{
		return Prefab("Fiery Explosion", go =>
		{
			go.AddComponent<FieryExplosion>().effectName = "Fiery Explosion";
			Leaf<FXP_ShockRing>(go.transform, "Shock Ring", 1f, typeof(Projector));
		}).GetComponent<FieryExplosion>();
	}

	// Fourteen flames swirl out from the caster into a ring that sets on fire whoever crosses it.
	public static GameObject RingOfFire()
	{
		return Prefab("Ring Of Fire", go =>
		{
			RingOfFire spell = go.AddComponent<RingOfFire>();
			spell.effectName = "Ring Of Fire";
			spell.castingDuration = 1.5f;
			spell.childEffects.fireRingPrefab = Prefab("ROF FireRing FX", r =>
			{
				r.AddComponent<ROF_FireRing>();
				Transform g = r.transform;
				Leaf<ROF_FireRing_ClusterSpawner>(g, "Cluster Spawner", 0.5f).flameMotorPrefab = Prefab("ROF Swirl Motor", m =>
				{
					ROF_SwirlMotor motor = m.AddComponent<ROF_SwirlMotor>();
					motor.swirlDuration = 1.5f;
					motor.swirlCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
					motor.radiusNode = Obj("Radius Node", m.transform).transform;
				}).GetComponent<ROF_SwirlMotor>();
				Leaf<ROF_FireRing_MobBurner>(g, "Mob Burner", 1f);
				Leaf<ROF_FireRing_Swirl>(g, "Swirl", 2f, typeof(Projector));
				Leaf<ROF_FireRing_RingBurn>(g, "Ring Burn", 3f, typeof(Projector));
				Leaf<ROF_FireRing_RingHalo>(g, "Ring Halo", 7f, typeof(Projector));
				Leaf<ROF_FireRing_ZodiacQuadBase>(g, "Ring QZ", 7f, typeof(MeshRenderer));
				Leaf<ROF_FireRing_Illumination>(g, "Illumination", 8f, typeof(Light));
				Leaf<ROF_FireRing_CrackleLoop>(Obj("Crackle Pivot", g).transform, "Crackle", 8f, typeof(AudioSource)).GetComponent<AudioSource>().loop = true;
			}).GetComponent<ROF_FireRing>();
			spell.childEffects.fireClusterPrefab = Prefab("ROF FireCluster FX", c =>
			{
				c.AddComponent<ROF_FireCluster>();
				Leaf<ParticleSystemALRITRA>(c.transform, "Flames", 8f, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 0.5f;
				Leaf<LightALRITRA>(c.transform, "Glow", 8f, typeof(Light));
				Leaf<ZodiacProjectorALRITRA>(c.transform, "Scorch", 8f, typeof(Projector));
			}).GetComponent<ROF_FireCluster>();
			spell.childEffects.burnEffectPrefab = UpInFlames();
			spell.childEffects.hideChildEffects = true;
		});
	}

	// The Constructor's casting flame for Ring of Fire, which follows its right hand.
	public static EffectGroupALRITRA RingOfFireHandFlame()
	{
		return Prefab("ROF Casting FX (Constructor)", go =>
		{
			go.AddComponent<ROF_CastingFX_Constructor>();
			Leaf<ROF_HandFlame_Constructor>(go.transform, "Hand Flame", 1.5f, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 0.5f;
		}).GetComponent<ROF_CastingFX_Constructor>();
	}

	// Flames on the target, following its "Anchor", until their time is up.
	public static UpInFlames UpInFlames()
	{
		return Prefab("Up In Flames", go =>
		{
			go.AddComponent<UpInFlames>().effectName = "Up In Flames";
			UIF_OscillatingFlame flame = Leaf<UIF_OscillatingFlame>(go.transform, "Flames", 8f, typeof(ParticleSystem));
			flame.oscillateMax = new Vector3(0.1f, 0.3f, 0.1f);
			flame.GetComponent<ParticleSystem>().startLifetime = 0.5f;
		}).GetComponent<UpInFlames>();
	}

	// A casting bar on screen for the spell's casting time.
	public static GameObject MageCastingAura()
	{
		return Prefab("Mage Casting Aura", go =>
		{
			MageCastingAura spell = go.AddComponent<MageCastingAura>();
			spell.effectName = "Mage Casting Aura";
			spell.castingDuration = 3f;
			spell.childEffects.castingFXPrefab = Prefab("MCA Casting FX", c =>
			{
				c.AddComponent<MCA_CastingFX>();
				Leaf<MCA_GUICastingBar>(c.transform, "GUI Casting Bar", 3f);
			}).GetComponent<MCA_CastingFX>();
			spell.childEffects.hideChildEffects = true;
		});
	}

	// A leaf of an effect group: the parts it drives (blank art), a duration timing that fades it
	// out when it has a duration (one-shots have none), and its tech effect.
	static T Leaf<T>(Transform group, string name, float duration, params Type[] parts) where T : Component
	{
		GameObject go = Obj(name, group);
		if (duration > 0f)
		{
			DurationTimingALRITRA timing = go.AddComponent<DurationTimingALRITRA>();
			timing.duration = duration;
			timing.visibilityCurve = AnimationCurve.EaseInOut(0f, 1f, duration, 0f);
		}
		foreach (Type type in parts)
		{
			Component part = go.AddComponent(type);
			if (part is Renderer || part is Projector) Painted(part);
			if (part is AudioSource sound) sound.clip = Clip(name, 0.5f);
		}
		return go.AddComponent<T>();
	}

	static AudioClip[] Clips(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => Clip(name + i, 0.4f)).ToArray();
	}
}
