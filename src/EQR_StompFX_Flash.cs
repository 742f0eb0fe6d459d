/*
 * Sets flash size to 1.4 × step scale at start, with emission off.
 */
using UnityEngine;

[AddComponentMenu("")]
public class EQR_StompFX_Flash : EQR_StepFX_Flash
{
  public override void OnStart()
  {
    GetComponent<ParticleSystem>().enableEmission = false;
    GetComponent<ParticleSystem>().startSize = 1.4f * owner.stepScale;
  }
}
