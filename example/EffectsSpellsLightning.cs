// The effects demo's lightning spells as the Unity editor held them: Sparks of the Tempest (its
// summoning ring, missile and impacts), Lightning Strike, Lightning Impact, the strike, impact and
// debris barrages, and the Electromantic Blast. Blank placeholder art.
using System;
using UnityEngine;
using static Kit;

public static partial class EffectsSpells
{
	// A ring of lightning summoned around the caster, then a ball of sparks from the caster's hand
	// that seeks the target and hits it with a lightning impact.
	public static GameObject SparksOfTheTempest()
	{
		return Prefab("Sparks Of The Tempest", go =>
		{
			SparksOfTheTempest spell = go.AddComponent<SparksOfTheTempest>();
			spell.effectName = "Sparks Of The Tempest";
			spell.castingDuration = 1.5f;
			spell.spellParameters.missileIsObjectOfInterest = true;
			spell.childEffects.summoningPrefab = Prefab("SOTT Summoning FX", s =>
			{
				SOTT_Summoning summoning = s.AddComponent<SOTT_Summoning>();
				summoning.duration = 3f;
				summoning.flickerCount = 12;
				summoning.flickerScaleRange = new Vector2(0.5f, 1f);
				Transform g = s.transform;
				Leaf<SOTT_SummoningTendrils>(g, "Tendrils A", 3f, typeof(MeshRenderer));
				Leaf<SOTT_SummoningTendrils>(g, "Tendrils B", 3f, typeof(MeshRenderer));
				SOTT_SummoningBallLighting ball = Leaf<SOTT_SummoningBallLighting>(g, "Ball Lightning", 3f, typeof(ParticleSystem));
				ball.particleStartSizeRange = new Vector2(0.2f, 1f);
				ball.GetComponent<ParticleSystem>().startLifetime = 0.5f;
				Leaf<SOTT_RingBurnZodiac>(g, "Ring Burn", 3f, typeof(Projector));
				MeshALRITRA whoosh = Leaf<MeshALRITRA>(g, "Whoosh Ring", 3f, typeof(MeshRenderer), typeof(SOTT_SpinWhoosh));
				whoosh.transform.localEulerAngles = new Vector3(20f, 0f, 10f);
			}).GetComponent<SOTT_Summoning>();
			spell.childEffects.missilePrefab = Prefab("SOTT Missile", m =>
			{
				m.AddComponent<FieryOrb>().effectName = "Sparks Missile";
				SeekerDriveALRITRA drive = m.AddComponent<SeekerDriveALRITRA>();
				drive.launchSpeed = 10f;
				drive.waitForLaunchMessage = true;
				drive.fizzleConditions.maxDuration = 5f;
				m.AddComponent<SphereCollider>().isTrigger = true;
				m.AddComponent<Rigidbody>().isKinematic = true;
				Leaf<ParticleSystemALRITRA>(m.transform, "Sparks", 10f, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 0.5f;
				Leaf<LightALRITRA>(m.transform, "Glow", 10f, typeof(Light));
			}).GetComponent<FieryOrb>();
			SparksOfTheTempest.SOTT_Impacts impacts = spell.childEffects.impactPrefabs;
			impacts.primary = impacts.secondary = impacts.fizzle = LightningImpact();
			spell.childEffects.hideChildEffects = true;
		});
	}

	// Bolts that flicker down on the target with a clap of thunder, and an impact where they meet
	// the ground.
	public static LightningStrike LightningStrike()
	{
		return Strike("Lightning Strike");
	}

	// A strike that calls down more strikes around the target.
	public static LightningStrike LightningStrikeBarrage()
	{
		return Strike("Lightning Strike Barrage", g =>
		{
			SSB_LightningStrikeBarrage barrage = Leaf<SSB_LightningStrikeBarrage>(g, "Strike Barrage", 2f);
			barrage.effectPrefab = LightningStrike();
			barrage.minCount = 4;
			barrage.maxCount = 6;
			barrage.radius = 4f;
			barrage.apexRange = new RandomFloatInterval { min = 8f, max = 12f };
			barrage.scaleRangeWidth = new Vector2(0.8f, 1.2f);
			barrage.scaleRangeHeight = new Vector2(0.8f, 1.2f);
		});
	}

	static LightningStrike Strike(string name, Action<Transform> barrage = null)
	{
		return Prefab(name, go =>
		{
			LightningStrike strike = go.AddComponent<LightningStrike>();
			strike.effectName = "Lightning Strike";
			strike.duration = 1f;
			strike.strikeScale = new Vector3(1f, 8f, 1f);
			strike.strikeCurve = AnimationCurve.EaseInOut(0f, 0.2f, 0.2f, 1f);
			strike.flickerCount = 4;
			strike.lightningImpact = LightningImpact();
			strike.LightningImpactScaleRangeWidth = new Vector2(0.8f, 1.2f);
			strike.detectImpact = true;
			// The bolts rise from the strike's foot; the impact is sought just below it.
			strike.strikeNode = Obj("Strike Node", go.transform, 0f, -0.1f, 0f).transform;
			Leaf<LST_Bolt_Plane>(go.transform, "Bolt A", 1f, typeof(MeshRenderer));
			Leaf<LST_Bolt_Plane>(go.transform, "Bolt B", 1f, typeof(MeshRenderer));
			Leaf<LST_ThunderClap>(go.transform, "Thunder Clap", 2f, typeof(AudioSource)).thunderClips = Clips("thunder", 3);
			if (barrage != null) barrage(go.transform);
		}).GetComponent<LightningStrike>();
	}

	// A flash on the ground: a hit decal, a scorch, sparks and flickering tendrils.
	public static LightningImpact LightningImpact()
	{
		return Impact("Lightning Impact");
	}

	// An impact that sets off more impacts around the target.
	public static LightningImpact LightningImpactBarrage()
	{
		return Impact("Lightning Impact Barrage", g =>
		{
			SSB_LightningImpactBarrage barrage = Leaf<SSB_LightningImpactBarrage>(g, "Impact Barrage", 2f);
			barrage.effectPrefab = LightningImpact();
			barrage.minCount = 4;
			barrage.maxCount = 6;
			barrage.radius = 3f;
			barrage.scaleRangeWidth = new Vector2(0.6f, 1.4f);
			barrage.verticalOffsetRange = new Vector2(-0.2f, 0.2f);
			barrage.sparkProbability = 0.5f;
		});
	}

	// An impact that throws up burning debris, each piece trailing smoke and raising dust where it lands.
	public static LightningImpact BallisticDebrisBarrage()
	{
		return Impact("Ballistic Debris Barrage", g =>
		{
			SSB_BallisticDebrisBarrage barrage = Leaf<SSB_BallisticDebrisBarrage>(g, "Debris Barrage", 0.5f);
			barrage.effectPrefab = Prefab("SSB Debris Unit", u =>
			{
				u.AddComponent<SSB_BallisticDebrisUnit>();
				u.AddComponent<Rigidbody>();
				// Ejecta where it lands.
				u.AddComponent<SphereCollider>();
				u.AddComponent<MeteoriteImplantALRITRA>();
				Painted(u.AddComponent<MeshRenderer>());
				SSB_DebrisTrail trail = Leaf<SSB_DebrisTrail>(u.transform, "Trail", 2f, typeof(ParticleSystem));
				trail.selfDestructFailsafe = true;
				trail.GetComponent<ParticleSystem>().startLifetime = 0.5f;
			}).GetComponent<SSB_BallisticDebrisUnit>();
			barrage.minCount = 5;
			barrage.maxCount = 8;
			barrage.radius = 1.5f;
			barrage.apexRange = new RandomFloatInterval { min = -3f, max = -2f };
			barrage.powerRange = new RandomFloatInterval { min = 6f, max = 10f };
			barrage.scaleRange = new RandomFloatInterval { min = 0.3f, max = 0.8f };
		});
	}

	static LightningImpact Impact(string name, Action<Transform> barrage = null)
	{
		return Prefab(name, go =>
		{
			LightningImpact impact = go.AddComponent<LightningImpact>();
			impact.effectName = "Lightning Impact";
			impact.duration = 0.5f;
			impact.strikeCurve = AnimationCurve.EaseInOut(0f, 0.5f, 1f, 1f);
			impact.flickerCount = 4;
			impact.flickerScaleRange = new Vector2(0.8f, 1.2f);
			impact.scorchedEarth = true;
			Transform g = go.transform;
			Leaf<LIM_Hit_Zode>(g, "Hit Zode", 0.5f, typeof(Projector));
			Leaf<LIM_ScorchedEarth>(g, "Scorched Earth", 4f, typeof(Projector));
			Leaf<LIM_Sparks>(g, "Sparks", 0f, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 0.5f;
			Leaf<LIM_Tendrils_Quad>(g, "Tendrils", 0.5f, typeof(MeshRenderer), typeof(FadeMeshImplantALRITRA));
			if (barrage != null) barrage(g);
		}).GetComponent<LightningImpact>();
	}

	// A blast of ball lightning, flash, dust and light that kills whoever stands close.
	public static ElectromanticBlast ElectromanticBlast()
	{
		return Prefab("Electromantic Blast", go =>
		{
			go.AddComponent<ElectromanticBlast>().effectName = "Electromantic Blast";
			Transform g = go.transform;
			Leaf<EMB_BallLightning>(g, "Ball Lightning", 0f, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 0.5f;
			Leaf<EMB_Flashpot>(g, "Flashpot", 0f, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 0.3f;
			Leaf<EMB_DustClouds>(g, "Dust Clouds", 0f, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 2f;
			Leaf<EMB_DustRing>(g, "Dust Ring", 0f, typeof(ParticleSystem)).GetComponent<ParticleSystem>().startLifetime = 1.5f;
			Leaf<EMB_FireLight>(g, "Fire Light", 1f, typeof(Light));
			EMB_DeadlyForce force = Leaf<EMB_DeadlyForce>(g, "Deadly Force", 0f);
			force.radius = 3f;
			force.upwardsForce = 2f;
		}).GetComponent<ElectromanticBlast>();
	}
}
