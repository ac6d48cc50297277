/*
 * Each frame, sets the game script's carParked flag when at least four objects tagged "carsensor"
 * lie inside this collider's world bounds and the car is slower than 0.5 km/h. Otherwise it clears
 * the flag.
 */
using UnityEngine;

public class CarParkingSpot : MonoBehaviour {
	
	private bool parked;
	private game gameScript;	
	
	public virtual void  Start (){
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	}
	
	public virtual void  Update (){
		int counter = 0;
		Bounds bounds;
		float velocity;

		GameObject car = GameObject.FindGameObjectWithTag("car");
		if(car)
		{
			bounds = gameObject.collider.bounds;
			GameObject[] sensorArray = GameObject.FindGameObjectsWithTag("carsensor");
			for(int i = 0; i < sensorArray.Length; i++)
			{
				if(bounds.Contains(sensorArray[i].transform.position))
					counter++;
			}
			if (counter >= 4)
			{
				// Metres per second times 3.6 gives km/h, so 0.1 m/s reads as 0.36 and counts as
				// stopped.
				velocity = (car.rigidbody.velocity.magnitude) * 3.6f;
				if(velocity < 0.5f) gameScript.carParked = true;
				else gameScript.carParked = false;
			}
			else
			{
				gameScript.carParked = false;
			}
		}
	}
}
