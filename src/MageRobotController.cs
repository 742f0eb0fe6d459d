/*
 * Drives the robot's Animator from axis and key input on each physics step, unless suspended
 * through the motor interface. Vertical input is scaled by a multiplier that eases toward the walk
 * or run value depending on Left Shift, then sent as Speed alongside raw Direction. Jump is raised
 * only while the base layer is in Locomotion, and cleared once the Jump state is reached and no
 * longer transitioning.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(Rigidbody))]
[AddComponentMenu( "" )]
public class MageRobotController : MonoBehaviour, IMotorALRITRA
{
	/// <summary>
	/// Starts at zero, so the first held input eases up from standing rather than jumping straight
	/// to walk speed.
	/// </summary>
	private float speedMultiplierLive;
	private Animator mecanim;
	private AnimatorStateInfo mecanimBaseState;
	private bool isSuspended = false;
	
	public float mecanimSpeed = 1.0f;
	public bool isWalking = true;
	public float walkSpeedMultiplier = 0.5f;
	public float runSpeedMultiplier = 1.0f;
	private float speedMultiplierGoal = 0.5f;
	
	/// <summary>
	/// Full-path hashes, compared against the base layer's nameHash each step.
	/// </summary>
	static int idleState = Animator.StringToHash("Base Layer.Idle");
	static int locoState = Animator.StringToHash("Base Layer.Locomotion");
	static int jumpState = Animator.StringToHash("Base Layer.Jump");

	private void Start ()
	{
		mecanim = GetComponent<Animator>();
	}

	private void FixedUpdate ()
	{
		if (isSuspended)
		{
			return;
		}
		
		float horz = Input.GetAxis("Horizontal");
		float vert = Input.GetAxis("Vertical");	
		
		if (Input.GetKey(KeyCode.LeftShift))
		{
			speedMultiplierGoal = runSpeedMultiplier;
		}
		else
		{
			speedMultiplierGoal = walkSpeedMultiplier;
		}
		
		// Allow some interpolation between walking and running
		if (!Mathf.Approximately( speedMultiplierLive, speedMultiplierGoal ))
		{
			// The multiplier moves at most 1 unit per second, so going from walk 0.5 to run 1.0
			// takes half a second of held Shift.
			float delta = 1.0f * Time.fixedDeltaTime;

			speedMultiplierLive = Mathf.MoveTowards( speedMultiplierLive, speedMultiplierGoal, delta );
		}

		vert *= speedMultiplierLive;
	
		mecanim.SetFloat("Speed", vert);
		mecanim.SetFloat("Direction", horz);
		// Reapplied every step, so changes to mecanimSpeed in the inspector take effect live.
		mecanim.speed = mecanimSpeed;
		
		mecanimBaseState = mecanim.GetCurrentAnimatorStateInfo(0);
		
		if (mecanimBaseState.nameHash == locoState)
		{
			if (Input.GetButtonDown("Jump"))
			{
				mecanim.SetBool("Jump", true);
			}
		}
		else if (mecanimBaseState.nameHash == jumpState)
		{
			//如果当前动画处于跳跃状态 则重置跳跃控制 使动画跳出跳跃状态
			//IsInTransition()用于判断当前动画是否在动画状态切换过程中
			if (!mecanim.IsInTransition(0))
			{
				mecanim.SetBool("Jump", false);
			}
		}
	}
	
    public bool IsSuspended ()
    {
    		return isSuspended; 
    }
	
	public void SetSuspendedState ( bool flag )
	{
		isSuspended = flag;
	}
	
	public bool IsAirborne ()
	{
		return false;
	}
}
