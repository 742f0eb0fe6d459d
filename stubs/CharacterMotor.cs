// Stand-in for CharacterMotor_CS, the character motor (a C# port of the Standard Assets'
// CharacterMotor) that the effects demo's roaming NPCs drive: each frame it walks its character
// along inputMoveDirection at movement.maxForwardSpeed, falls with movement.gravity to the ground
// (the terrain's height, else the height it last stood at), and sends OnFall and OnLand as it
// leaves and meets the ground. Turned off, it turns the character's CharacterController off with it.
using System;
using UnityEngine;

public class CharacterMotor_CS : MonoBehaviour
{
	[Serializable]
	public class CharacterMotorMovement
	{
		public float maxForwardSpeed = 3f;
		public float gravity = 10f;
		[NonSerialized] public Vector3 velocity;
	}

	// Set by the NPCs' motor; no jump is made.
	public bool inputJump;
	public Vector3 inputMoveDirection;
	public CharacterMotorMovement movement = new CharacterMotorMovement();

	bool grounded = true;
	float standingHeight = float.NaN;

	void OnEnable() { SetController(true); }

	void OnDisable() { SetController(false); }

	void SetController(bool on)
	{
		CharacterController controller = GetComponent<CharacterController>();
		if (controller != null) controller.enabled = on;
	}

	void Update()
	{
		Vector3 position = transform.position;
		Terrain terrain = Terrain.activeTerrain;
		if (float.IsNaN(standingHeight)) standingHeight = position.y;
		float ground = terrain != null ? terrain.transform.position.y + terrain.SampleHeight(position) : standingHeight;
		Vector3 velocity = inputMoveDirection * movement.maxForwardSpeed;
		velocity.y = movement.velocity.y;
		if (grounded && position.y > ground + 0.01f)
		{
			grounded = false;
			SendMessage("OnFall", SendMessageOptions.DontRequireReceiver);
		}
		if (!grounded) velocity.y -= movement.gravity * Time.deltaTime;
		position += velocity * Time.deltaTime;
		if (!grounded && position.y <= ground)
		{
			grounded = true;
			SendMessage("OnLand", SendMessageOptions.DontRequireReceiver);
		}
		if (grounded)
		{
			position.y = standingHeight = ground;
			velocity.y = 0;
		}
		transform.position = position;
		movement.velocity = velocity;
	}
}
