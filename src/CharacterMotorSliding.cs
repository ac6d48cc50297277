/*
 * Serializable settings for sliding: a switch, a speed and two control factors.
 */
using System;

[Serializable]
public class CharacterMotorSliding
{
	public bool enabled = true;
	public float slidingSpeed = 15;
	public float sidewaysControl = 1.0f;
	public float speedControl = 0.4f;
}
