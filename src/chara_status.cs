using UnityEngine;
using System.Collections;

/*Name:  chara_status
 * Description: ゾンビの体力などをつかさどるスクリプト
*/
[System.Serializable]
public class chara_status : MonoBehaviour {


	/// <summary>
	/// 現在の体力
	/// </summary>
	public float health = 10.0f;

	/// <summary>
	/// 最大体力
	/// </summary>
	public float maxhealth = 10.0f;
	
	/// <summary>
	/// ゾンビと通信する
	/// </summary>
	public EnemyAI enemyCom;
	
	//追加--ボス用---////
	public BossAI bossCom;
	public Component referCom;
	//--
	
	//追加2014.4.3
	public bool dead = false;
	///---
	
	public virtual void Start (){
		//勝手に入るか
		if(enemyCom != null) referCom = enemyCom as EnemyAI;
		else referCom = bossCom as BossAI;
	}

	/// <summary>
	/// ダメージを食って、体力を減らすメソッド
	/// </summary>
	/// <param name="num">受けるダメージ</param>
	public virtual void ApplyDamage(float num){
	
		//追加---------
		bool doing = false;
		// Hits landing during a hit reaction are ignored, so health drops only once per stagger.
		if(bossCom != null) doing = bossCom.attacked;
		else doing = enemyCom.attacked;
		
		if( doing) return;
	
		
		health -= num;
		
		//health <=0なら ゾンビは死んでいますよ
		if(health <=0){
			health = 0;
			
			// Health is clamped at 0, so further calls cannot drive it negative before the object
			// is removed.
			referCom.SendMessage("FallDown",true);	
			StartCoroutine(Die());
		}else{
			//死ではないください
			referCom.SendMessage("FallDown",false);	
		}

		
		
		
	}
	
	/// <summary>
	/// 体力と死亡状態を元に戻す
	/// </summary>
	public virtual void resetAll(){
		health = maxhealth;
		dead = false;//add
	}
	
	public virtual void setDead(){
		dead = true;
	}
	
	/// <summary>
	/// 体力回復メソッド
	/// </summary>
	/// <param name="num">回復量</param>
	public virtual void addHealth(float num){
		health +=num;
		if(health >maxhealth)health = maxhealth;
	}

	
	/// <summary> 
	/// ペロポン死・メソッド
	/// </summary>
	public virtual IEnumerator Die (){
		
		//自分の死ぬアニメはアニメション側にいれるかんじ
		yield return new WaitForSeconds(3);
		//ゾンビを倒したぜ
		referCom.SendMessage("updateZombie");
		//一時的に隠す？
		bool ForSpawn;
		if(bossCom != null) ForSpawn = bossCom.ForSpawn;
		else ForSpawn = enemyCom.ForSpawn;
		
		if(ForSpawn){
			// Hidden before resetAll so the restored zombie does not act until reactivated.
			gameObject.active = false;
			
				//boss_statusの方も
			if(bossCom != null){	
				bossCom.rndr.enabled = false;
				bossCom.resetAll();
			}else{
				enemyCom.rndr.enabled = false;
				enemyCom.resetAll();
			}
			
		}else{
			Destroy(gameObject);
		}
		

		
	}
}
