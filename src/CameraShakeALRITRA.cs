using UnityEngine;

/// <summary>
/// Shakes the main camera through its Perlin shake implant during the active phase: each frame
/// it adds amplitude, faded with the timing, to the implant's amplitude (which the implant clears
/// after every render).
/// </summary>
[AddComponentMenu("ReadyMade FX/Tech Effects/Camera Shake")]
public class CameraShakeALRITRA : TechEffectALRITRA
{
	public float amplitude = 1f;

	PerlinCameraShakeImplantALRITRA shaker;

	public override void OnActivate()
	{
		shaker = Camera.main.GetComponent<PerlinCameraShakeImplantALRITRA>();
	}

	public override void OnUpdate()
	{
		shaker.amplitude += amplitude * timing.fadeLevel;
		shaker.shakeCount++;
	}
}
