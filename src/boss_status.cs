using UnityEngine;
using System.Collections;

/*Name:  boss_status
 * Description: ゾンビの体力などをつかさどるスクリプト
*/
[System.Serializable]
public class boss_status : MonoBehaviour {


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
	public BossAI enemyCom;
	
	public virtual void Start (){
		
	}

	/// <summary>
	/// ダメージを食って、体力を減らすメソッド
	/// </summary>
	/// <param name="num">受けるダメージ</param>
	public virtual void ApplyDamage(float num){
		
		// A boss already at 0 is dying; later hits start no second Die.
		if(health <= 0) return;
		health -= num;
		
		//health <=0なら ゾンビは死んでいますよ
		if(health <=0){
			health = 0;
			
			// FallDown is sent before Die starts so the death animation begins while the 4-second
			// wait runs.
			enemyCom.SendMessage("FallDown",true);
			StartCoroutine(Die());
		}else{
			//死ではないください
			enemyCom.SendMessage("FallDown",false);
		}

		
		
		
	}
	
	/// <summary>
	/// 体力を最大に戻す
	/// </summary>
	public virtual void resetAll(){
		health = maxhealth;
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
		yield return new WaitForSeconds(4);
		//ゾンビを倒したぜ
		enemyCom.SendMessage("updateZombie");
		//一時的に隠す？
		if(enemyCom.ForSpawn){
			
			// Pooled bosses are hidden and reset instead of destroyed so a spawner can reuse them.
			gameObject.active = false;
			enemyCom.rndr.enabled = false;
			enemyCom.resetAll();
			
		}else{
			Destroy(gameObject);
		}
		

		
	}
}
