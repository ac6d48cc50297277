using UnityEngine;

/// <summary>
/// Sets trailerParked when at least 5 trailer sensors are inside this collider and the trailer
/// moves below 0.5 km/h.
/// </summary>
public class parkingspot : MonoBehaviour {

	/// Used to check if a trailer is parked in the area.
	private bool parked;
	private game gameScript;
	
	// Use this for initialization
	public virtual void Start () {
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		int counter = 0;
		Bounds bounds;
		float velocity;

		// With no trailer found the flag is left unchanged.
		GameObject trailer = GameObject.FindGameObjectWithTag("trailer");
		if(trailer)
		{
			bounds = gameObject.collider.bounds;
			GameObject[] sensorArray = GameObject.FindGameObjectsWithTag("sensor");
			for(int i = 0; i < sensorArray.Length; i++)
			{
				if(bounds.Contains(sensorArray[i].transform.position))
					counter++;
			}
			// Fewer than 5 sensors inside clears the flag even if the trailer is stopped.
			if (counter >= 5)
			{
				// Metres per second times 3.6 gives km/h, so the trailer must move slower than
				// about 0.14 m/s.
				velocity = (trailer.rigidbody.velocity.magnitude) * 3.6f;
				if(velocity < 0.5f) gameScript.trailerParked = true;
				else gameScript.trailerParked = false;
			}
			else
			{
				gameScript.trailerParked = false;
			}
		}
	}
}
