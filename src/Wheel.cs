/*
 * Keeps a visible wheel on its WheelCollider. A ray of radius plus suspension length sets it on
 * the ground, and with no hit it hangs at full suspension drop.
 */
using UnityEngine;


public class Wheel : MonoBehaviour {
   public WheelCollider wCollider;
   private float wheelRotation;
   
   
   public virtual void Awake () {
   	  wheelRotation = 0;
   }

   public virtual void  Update (){
     RaycastHit wheelHit;
	 Vector3 pos = new Vector3();
	 
     if(Physics.Raycast(wCollider.transform.position, -wCollider.transform.up, out wheelHit, wCollider.radius + wCollider.suspensionDistance)){     
      pos = wheelHit.point + (wCollider.transform.up * wCollider.radius);
     }else{
      pos = wCollider.transform.position - (wCollider.transform.up * wCollider.suspensionDistance);
     }
  
     transform.position = pos;
     // The spin about x grows by rpm times 6 per second, which is degrees per second since 360 /
     // 60 = 6. For example, 100 rpm gives 600 degrees each second.
     transform.rotation = wCollider.transform.rotation * Quaternion.Euler(wheelRotation, wCollider.steerAngle, 0);
     
     //Calculation of TireSpin
     wheelRotation += wCollider.rpm * 6 * Time.deltaTime;
       
   }
   
}
