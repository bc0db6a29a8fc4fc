/*
 * While a Player-tagged collider is inside this trigger, the parent's collider is solid; on exit
 * it becomes a trigger again.
 */
using UnityEngine;

public class collider_block : MonoBehaviour {

	public void OnTriggerEnter(Collider other)	{
		if (other.tag == "Player") {	//プレイヤーのコリジョンに反応したらブロックの当たりをなくす
			transform.parent.collider.isTrigger=false;			
		}
		Debug.Log("ENTER::::");
	}
	public void OnTriggerExit (Collider other){
		if (other.tag == "Player") {	//通り過ぎたらコリジョン押す
			transform.parent.collider.isTrigger=true;			
		}
	}
}
