/*
 * Turns trailer hits on obstacle tags into a crash of the car, so one Crashed path handles both
 * vehicles. Other tags are ignored.
 */
using UnityEngine;

public class Trailer : MonoBehaviour {

  //DEFAULT FUNCTION
  private Car carScript;
  /// <summary>
  /// Needs an object tagged "car" with a Car component when this wakes.
  /// </summary>
  public virtual void Awake (){
    //Get Car Script
    carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
  }
  
  public virtual void OnCollisionEnter(Collision col){
  	switch(col.gameObject.tag){
			case "cone": carScript.Crashed();
						break;			
			case "baricade": carScript.Crashed();
							break;
			case "fence": carScript.Crashed();
							break;
			case "pole": carScript.Crashed();
						break;
			case "garadge": carScript.Crashed();
							break;
			case "block": carScript.Crashed();
							break;
			case "pipe": carScript.Crashed();
						break;
		}
  }
}
