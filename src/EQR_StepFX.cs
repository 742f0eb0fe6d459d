/*
 * Step group that rolls its angle, scale, crunch index and grunt index in Awake.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StepFX : EQR_StepGroupBase
{
  internal const int  CRUNCH_COUNT = 3;
  internal const int	GRUNT_COUNT = 11;
  
  protected override void Awake()
  {
    stepAngle = Random.Range(0.0f, 360.0f);
    stepScale = Random.Range(0.3f, 1.0f);
    if (stepScale > 0.8f)
    {
      stepCrunchIndex = 2;
    }
    else if (stepScale > 0.6f)
    {
      stepCrunchIndex = 1;
    }
    else
    {
      stepCrunchIndex = 0;
    }

    int rand_int = Random.Range(0, 60);
    // Draws 0..59, so only 0..10 pick a grunt; the rest give -1, no grunt.
    stepGruntIndex = rand_int < GRUNT_COUNT ? rand_int : -1;
  }
}
