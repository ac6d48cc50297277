// Stand-in for the standard-asset touch pad script Joystick: tapCount is the number of fingers
// that the host puts on the pad.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public int tapCount;
}
