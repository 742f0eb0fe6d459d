using UnityEngine;

/// <summary>
/// Flames that follow a burning target's mount point until flamesDuration runs out, then wait for
/// the child particles to finish.
/// </summary>
[AddComponentMenu("")]
public class BurningFallout : NamedEffectALRITRA
{
  [System.Serializable]
  public class BFO_Parameters
  {
    public float				flamesDuration = 3.0f;
  }
  
	public BFO_Parameters		effectParameters;
	
	float						startTime;
  string					responderName;
	delegate void				UpdateDelegate();
	UpdateDelegate			updateDelegate;
  
  protected override void Awake()
	{
	  base.Awake();
	  
		// Keeps the group waiting until OnContinueEffect ends the wait state.
		groupWillWait = true;
	}
	
	protected override void Start()
	{
		base.Start();
		
		// Find our effect target. If it's not here, that's all she wrote.
		EffectResponderImplantALRITRA effectResponder = ResolveSpellTarget();
		if (effectResponder == null)
		{
		  Destroy(gameObject);
		  // Destroy is deferred, so LateUpdate can still run this frame and must have a delegate
		  // to call.
		  updateDelegate = Update_DoNothing;
		  return;
		}

		// Tell the responder we're starting up. Since at this point we only have an object
		// target it does no good to pass along parameters, but on the other hand the
		// responder is free to attach additional components to use during effect sequencing,
		// or to retrieve nested components.
		effectResponder.OnBeginEffect(responderName, effectTarget, gameObject);
		
		// Remember when we started
		startTime = Time.time;
		
		if (mountPoint != null)
		{
		  transform.position = mountPoint.position;
		}
		
		// OnContinueEffect may already have switched to Update_Active, and that must not be
		// overwritten here.
		if (updateDelegate == null)
		{
		  updateDelegate = Update_WaitForContinue;
		}
	}
	
	protected override void LateUpdate()
	{
	  // All per-frame work is chosen by the current state delegate.
	  updateDelegate();
	}
	
	// Called from EffectResponderImplantALRITRA after attachments are resolved and sequencing
	// can continue past the wait. This may be called before Start() has completed, so the
	// update delegate still needs to be set up.
	public void OnContinueEffect()
	{
		EndContainerWaitState();
		updateDelegate = Update_Active;
	}

  void Update_DoNothing()
  {
  }

  void Update_WaitForContinue()
  {
  }
	
	/// Updates the flame attached to our mount point until flamesDuration is reached or the
	/// flame child is gone.
	void Update_Active()
	{
		// Ends when the flame child is gone, the mount point is lost, or the duration has passed.
		if (transform.childCount == 0
		 || (mountPoint == null)
		 || (Time.time - startTime) > effectParameters.flamesDuration
		 )
    {
      EffectResponderImplantALRITRA effectResponder = null;
      if (effectTarget != null)
      {
        effectResponder = effectTarget.GetComponent<EffectResponderImplantALRITRA>();
      }
      // A null responderName means no responder accepted the effect, so there is no begin to match
      // with an end.
      if ((effectResponder != null) && (responderName != null))
      {
        effectResponder.OnEndEffect(responderName, gameObject);
      }
      
			// Tells the children to stop, then postroll waits until they have removed themselves.
			BroadcastMessage("OnStopEffect");
      updateDelegate = Update_Postroll;
		}
		else
		{
		  transform.position = mountPoint.position;
		}
	}
	
	void Update_Postroll()
	{
    // The object is destroyed only once every child is gone, so the flames can finish playing out.
    if (transform.childCount == 0)
    {
			Destroy(gameObject);
      return;
    }
	}
	
	EffectResponderImplantALRITRA ResolveSpellTarget()
	{
	  EffectResponderImplantALRITRA effectResponder = null;
	  if (effectTarget != null)
	  {
	    effectResponder = effectTarget.GetComponent<EffectResponderImplantALRITRA>();
	  }
		if (effectResponder == null)
		{
		  return null;
		}
		
		// Ask the responder what name to use to refer to itself
		responderName = effectName;
		// Tries the effect's own name first and falls back to the generic character responder.
		if (!effectResponder.IsValidEffectResponder(responderName, effectTarget, gameObject))
		{
		  responderName = "Basic Character";
		  if (!effectResponder.IsValidEffectResponder(responderName, effectTarget, gameObject))
		  {
		    responderName = null;
		  	return null;
		  }
		}
		
		// Set up effect parameters
		effectResponder.ModifyEffectParameters(responderName, effectParameters);
		
		// A mount point set beforehand wins; otherwise mid body is preferred and Anchor is the
		// fallback.
		if (mountPoint == null)
		{
			mountPoint = effectResponder.GetConstraintTransform(responderName, "Mid Body Anchor");
		  if (mountPoint == null)
		  {
		    // if no suitable attach-point, default to Anchor
			  mountPoint = effectResponder.GetConstraintTransform(responderName, "Anchor");
		  }
		}
		
		return effectResponder;
	}
}
