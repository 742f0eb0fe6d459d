/*
 * Holds per-step values that child effects read: toggles copied from the earthquake parameters,
 * plus angle, scale and clip indices that subclasses roll in Awake. SetStepParameters supplies the
 * ground values the children use.
 */
using UnityEngine;

/// Grouped FX for a single "step" of an EarthquakeRomp.
public abstract class EQR_StepGroupBase : EffectGroupALRITRA
{
  [System.NonSerialized]		public		bool		  planarZodiacs = false;

	internal									float		  stepAngle = 0;

  //
  // these are all copied from EQR_Parameters
  //

  [System.NonSerialized]		public		bool		  projectorZodiacs = true;
  [System.NonSerialized]		public		bool		  cameraShakes = true;
  [System.NonSerialized]		public		bool		  grunting = true;
  [System.NonSerialized]		public		bool		  dustClouds = true;
  [System.NonSerialized]		public		bool		  forces = true;
  [System.NonSerialized]		public		bool		  lights = true;
  internal	float				stepScale = 1.0f;
	internal	int					stepCrunchIndex = -1;
	internal	int 			  stepGruntIndex = -1;
  internal	float				vocalPitch = 1.0f;
  internal	Vector3       groundNormal = Vector3.up;
  internal	Vector3       groundPosition = Vector3.zero;

  public void SetStepParameters(EarthquakeRomp.EQR_Parameters parameters,
    float groundHeight, Vector3 groundNormal)
  {
    // Multiplies rather than assigns, so the scale rolled in Awake is kept: a roll of 0.6 with
    // global scale 2 gives 1.2, and a second call would scale again.
    stepScale *= parameters.globalScale;

    vocalPitch = parameters.vocalPitch;
	  
	  projectorZodiacs = parameters.projectorZodiacs;
	  planarZodiacs = parameters.planarZodiacs;
    cameraShakes = parameters.cameraShakes;
    dustClouds = parameters.dustClouds;
    grunting = parameters.grunting;
    forces = parameters.forces;
    lights = parameters.lights;

    this.groundNormal = groundNormal;
    // The ground point sits directly above or below the group at the given height.
    groundPosition = transform.position;
    groundPosition.y = groundHeight;
  }
}
