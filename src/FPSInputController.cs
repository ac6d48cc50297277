using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("Character/FPS Input Controller")]
[RequireComponent(typeof(CharacterMotor))]
public class FPSInputController : MonoBehaviour
{
	private CharacterMotor motor;
	
	public void Awake ()
	{
		// RequireComponent ensures a CharacterMotor is present, so motor is set after Awake.
		motor = GetComponent<CharacterMotor>();
	}
	
	public void Update ()
	{
		Vector3 directionVector = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		
		// If we got any useful input
		if (directionVector != Vector3.zero)
		{
			// Normalize or clamp the input vector's magnitude to 1, depending on whether
			// the input was on the controller stick or k/b.
			float magnitude = directionVector.magnitude;
			// This is reached only for nonzero input, so it never divides by zero. A keyboard
			// diagonal (1,0,1) has magnitude 1.41, which is clamped to 1. A half-pushed stick
			// gives 0.25.
			directionVector /= magnitude;
			magnitude = Mathf.Min(1.0f, magnitude);
			
			// Square the input magnitude.  The idea is to provide more sensitivity at
			// lesser stick deflections, and get more of an
			// even spread across the entire throw distance for various input
			// devices.
			magnitude *= magnitude;
			
			// Multiply the normalized direction vector by the modified magnitude to
			// arrive at the desired move vector.
			directionVector *= magnitude;
		}
		
		// Rotating by the character's facing makes "forward" follow where it looks.
		motor.inputMoveDirection = transform.rotation * directionVector;
		motor.inputJump = Input.GetButton("Jump");
		
	}
}
