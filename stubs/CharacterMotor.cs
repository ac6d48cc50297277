// Stand-in for the standard-asset CharacterMotor: it takes the controller's input and each frame
// moves its transform along inputMoveDirection, at speed metres a second.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection;
	public bool inputJump;
	public float speed = 10;

	public void Update ()
	{
		transform.position += inputMoveDirection * speed * Time.deltaTime;
	}
}
