/*
 * An item pickup that fixes its height at 0.3 and spins until touched. On contact by a collider
 * with AnimationControl, it passes itself to the GameUI object through showAlertWPConm and sets
 * endFLG. That flag stops both the rotation and further triggers until setResult settles the
 * outcome.
 */
using UnityEngine;
using System.Collections;

public class ItemObj : MonoBehaviour {
	public int itemNum;
	public int stage;
	public bool endFLG;
	public GameObject effectObject;
	public GameManager globalParam;

	public ItemObj(){
		itemNum  	= -1;
		stage  		= 1;
	}	
	
	public void Start () {
		float yVal = 0.3f;		// 地面に着かないように（調節）
		Vector3 pos = transform.position;
		pos.y = yVal;
		transform.position = pos;
		// itemNum of -1 means no item was set. The integer Random.Range excludes its maximum, so
		// scenes below 5 yield 2 to 6 and later scenes yield 2 to 16.
		if(itemNum == -1) {
			globalParam = (GameManager)FindObjectOfType(typeof(GameManager));
			
			if(globalParam.sceneNum < 5){
				itemNum 	=  Random.Range(2, 7);	// ランダムに
			}else{
				itemNum 	=  Random.Range(2, 17);	// ランダムに
			}
		}
	}
	
	public void OnTriggerEnter(Collider collider) {
		if(!endFLG){
			AnimationControl controller = collider.GetComponent<AnimationControl>();	//animation ある確認
			if(controller == null) return;
			GameObject obj = GameObject.FindWithTag("GameUI") as GameObject;
			obj.SendMessage("showAlertWPConm",gameObject);			
			endFLG = true;
		}
	}
	public void Update () {
		
		 if(!endFLG) transform.Rotate(0,0,1);		// 回転
	}

	public IEnumerator setResult(bool flg) {
		float volm = 1.0f;
		if(flg == true){
			float curY = transform.position.y;
			Instantiate (effectObject , new Vector3(transform.position.x,transform.position.y - 2 , transform.position.z), Quaternion.identity);		
			iTween.FadeTo(gameObject, new Hashtable { {"alpha", 0}, {"time", 0.5f}, {"onComplete", "removeObj"} });		
		 	iTween.MoveTo(gameObject, new Hashtable { {"y", curY +1.5f}, {"time", 1.0f}, {"transition", "easeInExpo"} });		
			audio.Play((ulong)volm);		
		}else{ 
			endFLG 		= true;
			yield return new WaitForSeconds (2);
			endFLG =false;
		}
	}
	public void removeObj () {
		Destroy (gameObject);
	}	
}
