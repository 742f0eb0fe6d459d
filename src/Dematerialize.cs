/*
 * Named effect whose group waits until OnContinueEffect ends the wait. Start requires an effect
 * target; if that target's responder accepts the effect name it gets OnBeginEffect and may adjust
 * the parameters, otherwise OnContinueEffect is scheduled through Invoke with zero delay.
 */
using UnityEngine;

[AddComponentMenu("")]
public class Dematerialize : NamedEffectALRITRA
{
  [System.Serializable]
  public class DMTZ_Parameters
  {
    public float			  duration;
    public string			  flavorString;
    public string			  shaderProperty;
  }
  
  public DMTZ_Parameters      effectParameters;

  EffectResponderImplantALRITRA smartTarget;
  
  protected override void Awake()
  {
    base.Awake();
	  
	  // Set after base.Awake so the group holds until EndContainerWaitState is called.
	  groupWillWait = true;
  }

  protected override void Start()
  {
    base.Start();
    
		// Find our effect target. If it's not here, that's all she wrote.
		if (effectTarget == null)
		{
		  Debug.LogWarning(GetType().Name + ": Required effectTarget is missing. => " + name);
		  Destroy(gameObject);
		  return;
		}
		
		// Check if the target recognizes our effect
		smartTarget = ResolveEffectTarget();
		if (smartTarget != null)
		{
		  smartTarget.OnBeginEffect(effectName, effectTarget, gameObject);
		}
		else
		{
	    Invoke("OnContinueEffect", 0);
		}
  }
	
	public void OnContinueEffect()
	{
	  EndContainerWaitState();
	}
  
  EffectResponderImplantALRITRA ResolveEffectTarget()
  {
    EffectResponderImplantALRITRA effectResponder =
      effectTarget != null ? effectTarget.GetComponent<EffectResponderImplantALRITRA>() : null;
    if (effectResponder == null)
    {
      return null;
    }
    
    // Parameters are offered for modification only after the responder accepts this effect name; a
    // refusal yields null, the same as having no responder.
    if (effectResponder.IsValidEffectResponder(effectName, effectTarget, gameObject))
    {
	    effectResponder.ModifyEffectParameters(effectName, effectParameters);
      return effectResponder;
    }
    
    return null;
  }
}
