using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;

	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	
	GameObject oldHIT;
	public float targetDistance = 2.57f;
	
	public virtual void Start (){
		target = GameObject.FindWithTag("player").transform;
		
		//WalkThrough	
		transform.position = target.position;
	}
	
	public virtual void LateUpdate (){
		if(!target) return;
		
		float wantedDistance = distance;
		
		float walt = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Rotation is fixed at zero, so the camera always sits on the world -Z side of the target
		// and never orbits with it.
		currentRotationAngle = 0;
		// Only height is smoothed; horizontal position snaps to the target each frame.
		currentHeight = Mathf.Lerp(currentHeight,wantedHeight, heightDamping*Time.deltaTime);
		
		
		Quaternion currentRotation = Quaternion.Euler(0, 0, 0);
		transform.position = target.position;
		transform.position -= currentRotation *Vector3.forward * wantedDistance;
		
			Vector3 targetPos = transform.position;
			float moveTo = currentHeight;
		
		targetPos.y = moveTo;
		transform.position = targetPos;
		
		transform.LookAt(target);
		
		
		float distanceTo = Vector3.Distance(target.position, transform.position);
		
		//Vector with the direction to check
		Vector3 Foward = transform.TransformDirection(Vector3.forward * 5);
		RaycastHit hit = new RaycastHit();
		//Layer mask of the layer the raycast checks
		int mask = 1 << 11;
		
		//If there is a collider within 5 units in front of the camera
		//the ray will return true and enter the following if statement
		Debug.DrawRay(transform.position, Foward,Color.blue);
		// Anything on that layer within 5 units ahead pulls the camera onto the target's position
		// at the current height.
		if (Physics.Raycast(transform.position, Foward, out hit, 5 ,mask)) {
			//resets camera position
		Debug.DrawLine(transform.position, hit.point,Color.red);
			transform.position = target.position;
			float teo =currentHeight;
			Vector3 targetPos1 = transform.position;
			
			targetPos1.y = teo;
			transform.position =  targetPos1;
			
			
			transform.LookAt(target);
		} 
		
	}
	
	public virtual void OnTriggerEnter (Collider  Trigger){
		Debug.Log ("HIT");
	}
}
