using UnityEngine;

[AddComponentMenu("")]
public class EQR_StepFX_Flash : ParticleSystemOneShotALRITRA
{
  protected EQR_StepGroupBase   owner;
  
  public override void OnAwake()
  {
    base.OnAwake();
    
    // in play mode, parent should point back to our group - but not in editor
    if (transform.parent)
    {
      owner = transform.parent.GetComponent<EQR_StepGroupBase>();
    }
  }

	public override void OnActivate()
	{
	  base.OnActivate();
	  
	  // Places the flash at ground height under the step.
	  transform.position = owner.groundPosition;
	}

  protected override bool PreLaunchCheck()
  {
	  return (owner != null) && base.PreLaunchCheck();
  }

  protected override void InitParameters()
  {
	  if (owner != null)
	  {
		  // For example, a step scale of 0.5 gives a start size of 0.2.
		  GetComponent<ParticleSystem>().startSize = 0.4f * owner.stepScale;
		}
	}
}
