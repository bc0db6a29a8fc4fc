/*
 * A healing pickup. It is lifted to a fixed height of 0.3 and spins every frame. When a collider
 * carrying AnimationControl touches it, it sends healPlayer with point to the GameUI-tagged
 * object, then spawns its effect, fades, rises and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class HealObj : MonoBehaviour {
	public int stage;
	public bool endFLG;
	public float point;
	public GameObject effectObject;

	
	public HealObj(){
		stage  = 1;
		point = 10;
	}	
	
	public void Start () {
		// 地面に着かないように（調節）
		float yVal = 0.3f;
		Vector3 pos = transform.position;
		pos.y = yVal;
		transform.position = pos;
	}
	
	public void OnTriggerEnter(Collider collider) {
		AnimationControl controller = collider.GetComponent<AnimationControl>();	//animation ある確認
		// endFLG stops a second heal while the object fades out.
		if(controller == null || endFLG) return;
		GameObject obj = GameObject.FindWithTag("GameUI") as GameObject;
		obj.SendMessage("healPlayer",point);
		setResult();		
	}
	public void Update () {
		transform.Rotate(0,0,1);
	}

	public void setResult(){
		float volm = 1.0f;
		float curY = transform.position.y;
		Instantiate (effectObject , new Vector3(transform.position.x,transform.position.y - 2 , transform.position.z), Quaternion.identity);		
		endFLG 		= true;
		// The 0.5 second fade calls removeObj when it ends, so the object is destroyed before the
		// 1 second rise finishes.
		iTween.FadeTo(gameObject, new Hashtable { {"alpha", 0}, {"time", 0.5f}, {"onComplete", "removeObj"} });		
	 	iTween.MoveTo(gameObject, new Hashtable { {"y", curY +1.5f}, {"time", 1.0f}, {"transition", "easeInExpo"} });		
		audio.Play((ulong)volm);		
	}
	public void removeObj () {
		Destroy (gameObject);
	}	
}
