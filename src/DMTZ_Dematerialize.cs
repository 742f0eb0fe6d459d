/*
 * Material swap-and-fade child of a Dematerialize effect. It copies the parent's optional flavor
 * string, shader property and duration into its own settings before launch, and can disable the
 * swapped renderers when it deactivates.
 */
using UnityEngine;

[AddComponentMenu("")]
public class DMTZ_Dematerialize : MaterialsSwapAndFadeALRITRA
{
  public bool			  hideRenderersWhenDone;
  
  protected Dematerialize   owner;
  protected DurationTimingALRITRA liveTiming;
  
  public override void OnAwake()
  {
    // Checked before base.OnAwake so a wrongly set up instance is destroyed without initialising;
    // the cast to liveTiming depends on this check.
    if (timing.timingType != EffectTimingType.Duration)
    {
      Debug.LogWarning(GetType().Name + ": Requires Duration effect-timing. => " + name);
      Destroy(gameObject);
      return;
    }
    
    liveTiming = timing as DurationTimingALRITRA;
    
    base.OnAwake();
    
    owner = transform.parent.GetComponent<Dematerialize>();
  }
  
  protected override bool PreLaunchCheck()
  {
	  return (owner != null) && base.PreLaunchCheck();
  }
  
  protected override void InitParameters()
  {
    // Empty parent values leave each material's own setting in place; overrides are applied before
    // base.InitParameters runs.
    for (int i = 0; i < materialsToModify.Length; ++i)
    {
      if (!string.IsNullOrEmpty(owner.effectParameters.flavorString))
      {
        materialsToModify[i].flavorString = owner.effectParameters.flavorString;
      }
      if (!string.IsNullOrEmpty(owner.effectParameters.shaderProperty))
      {
        materialsToModify[i].shaderProperty = owner.effectParameters.shaderProperty;
      }
    }

  	base.InitParameters();
  	
  	// Zero or negative duration keeps the timing's own duration.
  	if (owner.effectParameters.duration > 0)
  	{
  	  liveTiming.duration = owner.effectParameters.duration;
  	}
  }
  
  public override void OnDeactivate()
  {
    if (hideRenderersWhenDone)
    {
		  foreach (MaterialSwapAgentALRITRA.MaterialsToModify material in materialsToModify)
		  {
        if (material.swapAgent != null)
        {
          material.swapAgent.DisableRenderers();
        }
		  }
	  }
	  
	  base.OnDeactivate();
  }
 }
