/*
 * Glides the trailer onto the hook and parents it there, or releases it back to physics.
 * MakeConnection makes the body kinematic and starts the glide that FixedUpdate advances, while
 * Update reports the kinematic state to the game script as its connected flag.
 */
using UnityEngine;

public class Guide : MonoBehaviour {
  
  private Vector3 startPos;
  private Vector3 hookPos;
  private float timer;
  public float connectSpeed;
  private bool connect;
  private GameObject hookObj;
  private game gameScript;
  
  public virtual void Start(){
   	gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
  }
  
  public virtual void  Update (){
  	//If kinematic
  	if(gameObject.rigidbody.isKinematic) gameScript.connected = true;
  	else gameScript.connected = false;
  }
  
  public virtual void  FixedUpdate (){
  	ConnectTrailer();
  }
  
  public virtual void  MakeConnection (){
    rigidbody.isKinematic = true;
    startPos = transform.position;
    
    //Find Hook
    hookObj = GameObject.FindGameObjectWithTag("hook");
    hookPos = hookObj.transform.position;
    
    connect = true;
  }
  
  public virtual void  DisconnectTrailer (){
    gameObject.transform.parent = null;
    
    rigidbody.isKinematic = false;
  }
  
  public virtual void  ConnectTrailer (){
    if(connect){
      if(timer < 1.0){
        // timer is the Lerp fraction from 0 to 1, and hookPos is re-read each step so the target
        // follows the moving hook. With connectSpeed 2 and a 0.02 s step, the glide ends after 25
        // steps.
        timer+= connectSpeed * Time.deltaTime;
        
        //Calculate New Position of Hook (global)
        hookPos = hookObj.transform.position;
        transform.position = Vector3.Lerp(startPos, hookPos, timer);
      }else{
        transform.position = hookPos;
        connect = false;
        timer = 0;
        gameObject.transform.parent = hookObj.transform;
      }
   }
  }
}
