/*
 * Each frame, checks whether the car or the trailer is parked inside this object's collider
 * bounds, and writes the result to the game script's carParked or trailerParked flag. The car
 * needs four "carsensor" points inside, the trailer five "sensor" points, and each must be slower
 * than 0.5 km/h.
 */
using UnityEngine;

public class Garage : MonoBehaviour {

	// Collider checking the trailer for parking spot.
	public bool parkCar;
	public bool parkTrailer;
	private game gameScript;

	public virtual void Start () {
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
		// Setting parkCar turns the trailer check off, so a garage used for the car never writes
		// trailerParked.
		if(parkCar == true) parkTrailer = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// If used to park the car, clone checking script from trailer park function
		if(parkCar == true){
			int counter = 0;
			Bounds bounds;
			float velocity;
	
			GameObject car = GameObject.FindGameObjectWithTag("car");
			// With no tagged car in the scene, carParked keeps whatever value it last had.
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
		if(parkTrailer == true){
			int counter2 = 0;
			Bounds bounds2;
			float velocity2;
	
			GameObject trailer = GameObject.FindGameObjectWithTag("trailer");
			if(trailer)
			{
				bounds2 = gameObject.collider.bounds;
				GameObject[] sensorArray2 = GameObject.FindGameObjectsWithTag("sensor");
				for(int l = 0; l < sensorArray2.Length; l++)
				{
					if(bounds2.Contains(sensorArray2[l].transform.position))
						counter2++;
				}
				if (counter2 >= 5)
				{
					velocity2 = (trailer.rigidbody.velocity.magnitude) * 3.6f;
					if(velocity2 < 0.5f) gameScript.trailerParked = true;
					else gameScript.trailerParked = false;
				}
				else
				{
					gameScript.trailerParked = false;
				}
			}
		}
	}
}
