using UnityEngine;

/// <summary>
/// Drives the vehicle from tilt and on-screen pads and holds the end-game flags that other scripts
/// set through Crashed, LostObject, OutOfTime and Clear.
/// </summary>
public class Car : MonoBehaviour {
	
	//WheelColliders
	public WheelCollider frontRight;
	public WheelCollider frontLeft;
	public WheelCollider backRight;
	public WheelCollider backLeft;
	//Variables
	public float maxAngle; 			// Amount of turning
	public float maxTorque; 		// Amount of acceleration
	public int brakeTorque; 		// How good the breaks are
	[HideInInspector]
	public float wheelAngle; 		// Current angle of wheels
	public float turnSpeed; 		// How fast to turn wheels
	// Booleans to check for end game, used to better out teh logic of the game.
	[HideInInspector]
	public bool lostObj; 			
	[HideInInspector]
	public bool crashed;
	[HideInInspector]
	public bool outOfTime;
	[HideInInspector]
	public bool clear;
	[HideInInspector]
	public game gameScript;
	// Joysticks
	public Joystick joySteer; 
	public Joystick joyGas;
	public Joystick joyBrake;
	public Joystick joyConnect;
	
	public int carSpeed;
	private bool connectPhase; // To connect the trailer
	
	public virtual void  Start (){
		// Set the center of mass to make the car more stable
		rigidbody.centerOfMass = new Vector3(0, -0.05f, 0);
		// Get Scripts and set instances.
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
		joyBrake = GameObject.Find("Brake Pad").GetComponent<Joystick>();
		joyGas = GameObject.Find("Gas Pad").GetComponent<Joystick>();
	}
	
	public virtual void  FixedUpdate (){		
		// Accelerometer for turning
		float steer = Input.acceleration.x;
		
		// Getting Car Speed
		if(joyBrake.tapCount == 0) carSpeed = (int)(rigidbody.velocity.magnitude * 5);
		
		if(joyBrake.tapCount > 0 || clear == true){
			// carSpeed is an int, so this holds while it is at least 1 or the level is clear; at 0 the
			// brake is released and the wheels get reverse torque.
			if(carSpeed > 0.01f  || carSpeed < -0.01f || clear == true){
				// Decelerate
				backLeft.brakeTorque = brakeTorque;
				backRight.brakeTorque = brakeTorque;
				frontLeft.brakeTorque = brakeTorque;
				frontRight.brakeTorque = brakeTorque;
				backLeft.motorTorque = 0;
				backRight.motorTorque = 0;
				frontLeft.motorTorque = 0;
				frontRight.motorTorque = 0;
			}
			else{
				backRight.brakeTorque = 0;
				backLeft.brakeTorque = 0;
				frontRight.brakeTorque = 0;
				frontLeft.brakeTorque = 0;
				// Reverse torque reaches the wheels even after a crash or lost cargo, since the
				// end-game flags are only checked on the gas side.
				backRight.motorTorque = -maxTorque * Time.deltaTime;
				backLeft.motorTorque = -maxTorque * Time.deltaTime;
				frontRight.motorTorque = -maxTorque * Time.deltaTime;
				frontLeft.motorTorque = -maxTorque * Time.deltaTime;
			}
		}
		else {
			backRight.brakeTorque = 0;
			backLeft.brakeTorque = 0;
			frontRight.brakeTorque = 0;
			frontLeft.brakeTorque = 0;
			// Accelerate
			if(joyGas.tapCount > 0 && crashed == false && lostObj == false && outOfTime == false && clear == false){
				backRight.motorTorque = maxTorque * Time.deltaTime;
				backLeft.motorTorque = maxTorque * Time.deltaTime;
				frontRight.motorTorque = maxTorque * Time.deltaTime;
				frontLeft.motorTorque = maxTorque * Time.deltaTime;
			}
			// Stop moving
			else {
				backRight.motorTorque = 0;
				backLeft.motorTorque = 0;
				frontLeft.motorTorque = 0;
				frontRight.motorTorque = 0;
			}
		}
		
		//Accelerometer to check for which way they are tiolting the devide for turning
		if (steer != 0){
			// Left turn
			if (steer < 0){
				// If they move over max angle, cap it.
				if(wheelAngle > -maxAngle) wheelAngle = wheelAngle - (turnSpeed * Time.deltaTime);
				else wheelAngle = -maxAngle;
			}
			// Right turrn
			if (steer > 0){
				// If they move over max angle, cap it.
				if(wheelAngle < maxAngle) wheelAngle = wheelAngle + (turnSpeed * Time.deltaTime);
				else wheelAngle = maxAngle;
			}
			frontRight.steerAngle = wheelAngle;
			frontLeft.steerAngle = wheelAngle;
		}
	}
	
	public virtual void  Update (){
		// One press of the connect pad hitches or releases the trailer, until the finger is lifted
		if(joyConnect.tapCount > 0){
			if(connectPhase == false){
				connectPhase = true;
				GameObject trailer = GameObject.FindGameObjectWithTag("trailer");
				if(trailer){
					if(gameScript.connected == false) trailer.GetComponent<Guide>().MakeConnection();
					else trailer.GetComponent<Guide>().DisconnectTrailer();
				}
			}
		}
		else connectPhase = false;
	}

	/// <summary>
	/// Each listed obstacle tag ends the run as a crash; any other tag is ignored.
	/// </summary>
	public virtual void OnCollisionEnter(Collision col){
		switch(col.gameObject.tag){
			case "cone": Crashed();
						break;			
			case "baricade": Crashed();
							break;			
			case "crate": Crashed();
							break;
			case "fence": Crashed();
							break;
			case "pole": Crashed();
						break;
			case "wall": Crashed();
						break;
			case "block": Crashed();
							break;
			case "pipe": Crashed();
						break;
		}
	}
	
	public virtual void  Crashed (){
		// Car has crashed, passed on to game script for logic.
		crashed = true;
		gameScript.Crashed();
	}
	public virtual void  LostObject (){
		// Cargo has been lost, passed on to game script for logic.
		lostObj = true;
		gameScript.CargoLost();
	}
	public virtual void  OutOfTime (){
		outOfTime = true;
	}
	public virtual void  Clear (){
		// Player has cleared level.
		clear = true;
	}
}
