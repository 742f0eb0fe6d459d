/*
 * Stomp variant of the step group with a larger minimum scale, two crunch clips and three grunts.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StompFX : EQR_StepGroupBase
{
  internal const int  CRUNCH_COUNT = 2;
  internal const int		GRUNT_COUNT = 3;
  
  protected override void Awake()
  {
    stepAngle = Random.Range(0.0f, 360.0f);
    stepScale = Random.Range(0.5f, 1.0f);
    if (stepScale > 0.8f)
    {
      stepCrunchIndex = 1;
    }
    else
    {
      stepCrunchIndex = 0;
    }

    int rand_int = Random.Range(0, 6);
    // Values 0..2 of 0..5 pick a grunt; 3..5 give -1.
    stepGruntIndex = rand_int < GRUNT_COUNT ? rand_int : -1;
  }
}
