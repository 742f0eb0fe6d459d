/*
 * Moves a flame's particle system around its parent and pulses its size. OnActivate rolls per-axis
 * oscillation limits, speeds and phase shifts from the inspector ranges and builds a seven-key
 * size curve; OnUpdate then reads those values each frame to set local position and start size.
 */
using UnityEngine;

[AddComponentMenu("")]
public class BFO_OscillatingFlame : ParticleSystemALRITRA
{
  /// <summary>
  /// Each range gives a low bound in x and a high bound in y for one axis; OnActivate picks one
  /// value between them.
  /// </summary>
  public Vector2 oscillateMin_range_x = Vector2.zero;
	public Vector2 oscillateMin_range_y = Vector2.zero;
	public Vector2 oscillateMin_range_z = Vector2.zero;
	public Vector2 oscillateMax_range_x = Vector2.zero;
	public Vector2 oscillateMax_range_y = Vector2.zero;
	public Vector2 oscillateMax_range_z = Vector2.zero;
	
	public Vector3 oscillateSpeed_min = Vector3.one;
	public Vector3 oscillateSpeed_max = Vector3.one;
	
  private Vector3	oscillateMin;
  private Vector3	oscillateMax;
  private Vector3	oscillateSpeed;
  private Vector3	random_time_offsets;
  private Vector3	oscillateOffset = Vector3.zero;
  
	public AnimationCurve sizeMult = new AnimationCurve();
  
  public override void OnActivate()
	{
		base.OnActivate();
		
		oscillateMin.x = Random.Range(oscillateMin_range_x.x, oscillateMin_range_x.y);
		oscillateMin.y = Random.Range(oscillateMin_range_y.x, oscillateMin_range_y.y);
		oscillateMin.z = Random.Range(oscillateMin_range_z.x, oscillateMin_range_z.y);
		oscillateMax.x = Random.Range(oscillateMax_range_x.x, oscillateMax_range_x.y);
		oscillateMax.y = Random.Range(oscillateMax_range_y.x, oscillateMax_range_y.y);
		oscillateMax.z = Random.Range(oscillateMax_range_z.x, oscillateMax_range_z.y);
		
		oscillateSpeed.x = Random.Range(oscillateSpeed_min.x, oscillateSpeed_max.x);
		oscillateSpeed.y = Random.Range(oscillateSpeed_min.y, oscillateSpeed_max.y);
		oscillateSpeed.z = Random.Range(oscillateSpeed_min.z, oscillateSpeed_max.z);
		
		// Shifts in [0, 2π) are added to elapsed time before the speed scales it, so flames
		// started together stay out of step.
		random_time_offsets.x = Random.value * 2 * Mathf.PI;
		random_time_offsets.y = Random.value * 2 * Mathf.PI;
		random_time_offsets.z = Random.value * 2 * Mathf.PI;
		
		float time = 0;
    
    Keyframe[] sizeKeyFrames  = new Keyframe[7];
		bool first = true;
		if (Random.value < 0.5)
		{
			first = false;	
		}
		for (int i = 0; i < 7; i++)
		{
			// Key i lands in i ± 0.5 (key 3 in 2.5..3.5), so times stay ascending; sizes alternate
			// large and small from a random start.
			time = i * 1.0f;
			time += Random.Range(-0.5f, 0.5f);
			float size;
			if (!first)
			{
			  size = Random.Range(0.3f, 0.5f);
			}
			else
			{
			  size = Random.Range(0.7f, 1.3f);
			}
			first = !first;
			
			Keyframe kF = new Keyframe(time, size);
			sizeKeyFrames[i] = kF;
		}
		
		sizeMult =  new AnimationCurve(sizeKeyFrames);
	}
	
	public override void OnUpdate()
	{		
		base.OnUpdate();
		
    // Mathf.Lerp clamps t to 0..1, so during the negative half of each sine cycle the offset rests
    // at the minimum.
    oscillateOffset.x = Mathf.Lerp(oscillateMin.x, oscillateMax.x, Mathf.Sin(oscillateSpeed.x * (timing.elapsedTime + random_time_offsets.x)));
    oscillateOffset.y = Mathf.Lerp(oscillateMin.y, oscillateMax.y, Mathf.Sin(oscillateSpeed.y * (timing.elapsedTime + random_time_offsets.y)));
    oscillateOffset.z = Mathf.Lerp(oscillateMin.z, oscillateMax.z, Mathf.Sin(oscillateSpeed.z * (timing.elapsedTime + random_time_offsets.z)));
    
    transform.localPosition = oscillateOffset;
    
		float newSize = sizeMult.Evaluate(thisParticleSystem.time);
		
		// A key of 1.0 gives start size 3; a small key of 0.4 gives 1.2.
		thisParticleSystem.startSize = newSize * 3f;
	}
}
