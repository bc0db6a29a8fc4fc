/*
 * An air-strike trap. When a collider with AnimationControl enters, setupEffect plays a fly-by
 * sound and drops a bomb model from 60 units above. It then spawns an explosion and damages nearby
 * zombies and the player, leaves a fire effect and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class bombTrigger : MonoBehaviour {

	public bool hasTriggered;
	public bovverGameUI gameUI;
	public GameObject effectObject;
	public GameObject bombObject;
	public GameObject fireObject;
	public AudioClip flyBy;
	public AudioClip explode;
	public GameObject Player;	
	public bool randomFlg;		//ランダム
	
public void Start () {		
}
public void OnTriggerEnter(Collider collider) {
	if(!hasTriggered){
		AnimationControl controller = collider.GetComponent<AnimationControl>();		// animationコントローラー取る
		if(controller == null) return;															// 空だったらreturn
		Player = GameObject.FindWithTag("player");			
		StartCoroutine("setupEffect");															// エフェクトセット
	}
}
public IEnumerator setupEffect () {
	if(randomFlg){
		// With randomFlg set, a roll below 1.5 in the range 0 to 5 removes the trap untriggered,
		// roughly a 30 percent chance.
		float ran = Random.Range(0.0f, 5.0f);				// ランダムにより
		Debug.Log("T:::::"+ran);	
		if(ran < 1.5f){											
			Destroy(gameObject);								// 範囲外だったら終わりに
			yield break;
		}
	}
	// hasTriggered is set only after the random check, so a surviving trap ignores later entries.
	hasTriggered = true;										
	audio.PlayOneShot(flyBy);									// 効果音再生
	yield return new WaitForSeconds (0.5f);						// 0.5秒待機
	GameObject bomb = (GameObject)Instantiate(bombObject , new Vector3(transform.position.x,transform.position.y + 60,transform.position.z), Quaternion.Euler(90,0,0));	// 上に爆弾投下
	// The bomb is destroyed after one second, before its 1.5 second fall ends.
	iTween.MoveTo(bomb,new Hashtable { {"y", transform.position.y - 1}, {"time", 1.5f}, {"transition", "easeInQuint"} });
	audio.PlayOneShot(flyBy);									// 効果音再生
	yield return new WaitForSeconds (1);						// 1秒後
 	Instantiate (effectObject , new Vector3(transform.position.x,transform.position.y , transform.position.z), Quaternion.identity);	 // エフェクト作成	 	
	Destroy(bomb);												// 爆弾投下モデルを消滅させ
	audio.PlayOneShot(explode);									// 効果音再生
	GameObject[] enemies = GameObject.FindGameObjectsWithTag("zombie") ;
		for (int i = 0 ; i < enemies.Length ; i++)	{		//　敵データ分	
	  		chara_status enemy = enemies[i].GetComponent<chara_status>();			// 敵モデルのスクリプトを取る
	  	 	if(enemy == null) {
	  	  		continue;		
  			} 
	  		Vector3 distance = transform.position - enemy.transform.position;				// 距離を計算し、
	   		// sqrMagnitude below 4 means within 2 units, and each such zombie receives ApplyDamage
	   		// 100.
	   		if(distance.sqrMagnitude < 4) enemy.SendMessage("ApplyDamage", 100f);		// 一定以上近い場合→攻撃ヘルスから減らす
		}
		
		Vector3 distance_player = transform.position - Player.transform.position;//プレイヤー	
	   	// The player's 10 damage goes through gameUI, not to the player object.
	   	if(distance_player.sqrMagnitude < 4) gameUI.SendMessage("ApplyDamage",10);
		yield return new WaitForSeconds(0.8f);
		Instantiate (fireObject , new Vector3(transform.position.x,transform.position.y , transform.position.z), Quaternion.identity);	 // エフェクト作成
		yield return new WaitForSeconds (2);						// 2秒待機
		removeObj();
	}
	public void removeObj () {
		 Destroy(gameObject);
	}
}
