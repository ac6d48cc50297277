using UnityEngine;

/// <summary>
/// Any contact with something other than the trailer or another crate counts as lost cargo.
/// </summary>
public class Cargo : MonoBehaviour {
	
  	//DEFAULT FUNCTION
  	public virtual void  Awake (){
		// A low centre of mass keeps the cargo from tipping over too easily.
		gameObject.rigidbody.centerOfMass = new Vector3(0, -0.35f, 0);
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}
  	
  	private Car carScript;
  	public virtual void OnCollisionEnter(Collision col){
  		string tag = col.gameObject.tag;
		// Logic for checking if the cargo has been lost.
  		if((tag != "trailer") && (tag != "crate")) carScript.LostObject();
  	}
}
