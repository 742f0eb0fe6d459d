using UnityEngine;

/// <summary>
/// Ground glow for a selection; it only launches when an ancestor carries a SelectronGroupALRITRA with
/// projector zodiacs enabled.
/// </summary>
[AddComponentMenu("")]
public class Bloom_Sele_GlowZode : ZodiacProjectorALRITRA
{
  protected SelectronGroupALRITRA  owner;
	public		float			  	startOrthoSize = 3.5f;
	public		float			  	growthRate = 0.75f;
  
  
  public override void OnAwake()
  {
    base.OnAwake();
    
    // Walks every ancestor, not just the direct parent, and stops at the nearest one holding the
    // group.
    for (Transform parent = transform.parent; parent != null; parent = parent.parent)
    {
      owner = parent.GetComponent<SelectronGroupALRITRA>();
      if (owner != null)
      {
        break;
      }
    }
  }
	
	public override void OnUpdate()
	{
	  base.OnUpdate();
	  
	  if (projector != null)
	  {
      // Grows linearly with elapsed time, for example 3.5 + 0.75 * 2 = 5.0 after two seconds.
      projector.orthographicSize = startOrthoSize + growthRate * timing.elapsedTime;
	  }
	}

  protected override bool PreLaunchCheck()
  {
   return (owner != null) && owner.projectorZodiacs && base.PreLaunchCheck();
  }
}
