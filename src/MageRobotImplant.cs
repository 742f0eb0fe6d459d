using UnityEngine;

[AddComponentMenu( "" )]
public class MageRobotImplant : EffectResponderImplantALRITRA
{
	private Animator mecanim;
	private int speedID = Animator.StringToHash( "Speed" );
	private int directionID = Animator.StringToHash( "Direction" );
	
	private void OnAnimatorIK ( int layerIndex )
	{
		// The IK look-at is applied only while ikGoalLookAt is set, and it uses the position and
		// weight stored on the implant.
		if (ikGoalLookAt)
		{
			mecanim.SetLookAtPosition( ikLookAtPosition );
			mecanim.SetLookAtWeight( ikLookAtWeight );
		}
	}

	protected override void OnStart ()
	{
		mecanim = GetComponent<Animator>();
	}

	// The raw motor has sent a message to indicate it thinks it's landed a foot.
	// It uses string names to represent the sides, which can confuse some sound systems with
	// specific naming schemes that use string to represent other things.
	public void OnWalkFootstepEvent ( string which )
	{
		// The base FootStepMask implementation simply checks and forwards the event.
		if (((eventMask & ALRITRACore.EventBits.LEFT_FOOTSTEP) != 0
		  && which == "LF")
		 || ((eventMask & ALRITRACore.EventBits.RIGHT_FOOTSTEP) != 0
		  && which == "RT"))
		{
			return;
		}
		
		if (mecanim != null)
		{
			float tempSpeed = mecanim.GetFloat( speedID );
			
			// Ignore if clearly a running animation.
			if (tempSpeed > 0.6f)
			{
				return;
			}

			float tempDirection = mecanim.GetFloat( directionID );
			
			// When Direction is within ±0.6, only the straight events LF and RT count. Outside
			// that range, only the turning events LFT and RTT count, and they are mapped back to
			// LF and RT.
			if (tempDirection > -0.6f
			 && tempDirection < 0.6f)
			{
				if (which == "LF" || which == "RT")
				{
					OnFootstepEvent( which );
				}
			}
			else
			{
				if (which == "LFT")
				{
					OnFootstepEvent( "LF" );
				}
				else if (which == "RTT")
				{
					OnFootstepEvent( "RT" );
				}
			}
		}
	}
	
	// For Mr. Robot, running follows the same pattern as walking.
	public void OnRunFootstepEvent ( string which )
	{
		// The base FootStepMask implementation simply checks and forwards the event.
		if (((eventMask & ALRITRACore.EventBits.LEFT_FOOTSTEP) != 0
		  && which == "LF")
		 || ((eventMask & ALRITRACore.EventBits.RIGHT_FOOTSTEP) != 0
		  && which == "RT"))
		{
			return;
		}
		
		if (mecanim != null)
		{
			float tempSpeed = mecanim.GetFloat( speedID );
			
			// Only allow running animation sets.
			if (tempSpeed <= 0.6f)
			{
				return;
			}
			
			float tempDirection = mecanim.GetFloat( directionID );
			
			if (tempDirection > -0.6f
			 && tempDirection < 0.6f)
			{
				if (which == "LF" || which == "RT")
				{
					OnFootstepEvent( which );
				}
			}
			else
			{
				if (which == "LFT")
				{
					OnFootstepEvent( "LF" );
				}
				else if (which == "RTT")
				{
					OnFootstepEvent( "RT" );
				}
			}
		}
	}
}
