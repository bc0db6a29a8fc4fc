/*
 * A guest character that follows the positionTarget waypoints while the player is near. Update
 * idles it when the player is far or there is no path, and otherwise calls run, which steers
 * through FacePlayer and moves at a speed scaled by angle. ApplyDamage pauses movement through
 * attacked and plays hurt or death feedback. Death or reaching the last waypoint is reported to
 * the GameUI object.
 */
using UnityEngine;
using System.Collections;

public class peopleAI : MonoBehaviour {

	public float runSpeed   = 1.0f; 	//走る際の速度
	public float health 	  = 2.0f; 	//自分のヘルス
	public CharacterController characterController;	
	public CharacterMotor characteMotor; 
	public GameObject fBlood;	//フェイクのブラッド
	public bool dead = false;	//死んだか?
	public GameObject[] positionTarget;
	public AudioClip[] hurtSound = new AudioClip[2];	
	public AudioClip[] dieSound = new AudioClip[2];	
	public GameManager globalParam;	
	public Transform target;
	private int cnt;
	private bool attacked;
	private GameObject gameUI;		
	private float attackSpeed  = 1.0F; 
	private bool norunFLG;
	
	public void Start () {	
		// The random run speed replaces any inspector value.
		runSpeed      = Random.Range(0.3f, 0.5F);		//ランダムな速度で走る
		cnt = 0;
		globalParam = (GameManager)FindObjectOfType(typeof(GameManager));			
		gameUI = GameObject.FindWithTag("GameUI");
		target   = GameObject.FindWithTag("player").transform;
		animation["Char_Run"].speed = Random.Range(0.9F,1.2F);
		if( positionTarget.Length == 0){		//移動パスがなければ走らせない
			norunFLG = true;
		}
	}
	public void Update () {
		if(!attacked && !dead){
			float distanceToTarget;	
			Vector3 currenttarget_distance;
			currenttarget_distance = transform.position - target.position;
			distanceToTarget = currenttarget_distance.sqrMagnitude;	
   			// This compares a squared distance, so 30 means about 5.5 units.
   			if(distanceToTarget > 30.0f)	{ //プレイヤーとゾンビ同士の距離が30以上で話れている場合
   				animation.CrossFade("Char_Idle");
   		 	}else{
				if(!norunFLG){			//移動パスありの場合
					run();
				}else{					//移動パスなし場合
					animation.CrossFade("Char_Idle");
				}
			}
		}
    }

	public IEnumerator ApplyDamage () {
		if(dead) yield break;				//一度死んでたら戻る
		attacked = true;
		// With the default health of 2, the second hit is fatal.
		health -= 1;
		if(health <= 0)	{				//HPが0以下になったら死んで
			dead = true;
			yield return new WaitForSeconds(0.3f);	//死に効果音再生 
			if(globalParam.effectFLG == 1){
				audio.PlayOneShot(dieSound[Random.Range(0, 2)]);
			}
			animation.Play("Zomb_Die1");                 
			GameObject fakeBlood = (GameObject)Instantiate(fBlood, transform.position, Quaternion.Euler(-90,0,0));
			fakeBlood.transform.position += new Vector3(0,0.001f,0);
			yield return new WaitForSeconds(2.5f);	
			characteMotor.enabled = false;		//モデルは残しておいて、移動とコリジョン無くす
			// Movement and collision are turned off and GuestCheck is reported, then the whole
			// object is deactivated.
			characterController.enabled = false;
			gameUI.SendMessage("GuestCheck");
			gameObject.active = false;
		} else {	//生きてたら
			yield return new WaitForSeconds(0.3f);
			if(globalParam.effectFLG == 1){	//だめーじ効果音再生
				audio.PlayOneShot(hurtSound[Random.Range(0, 2)]);
			}
			animation.Play("Zomb_Shot1");		//だめーじアニメーション		 				
			yield return new WaitForSeconds(0.5f);		
			// attacked stays true for 0.8 seconds in total, which halts Update's movement during
			// the hurt reaction.
			attacked = false;
		}
	}
	
	public void run(){
		Vector3 nextTarget;
		nextTarget	= transform.position - positionTarget[cnt].transform.position;
		float angle =  Mathf.Abs(FacePlayer(positionTarget[cnt].transform.position,80));
		// The facing error scales speed: 0 degrees gives full speed, 45 gives 0.5, and 90 or more
		// stops forward motion while turning continues.
		float angleFactor = Mathf.Clamp01((90 - angle) / 90);
		Vector3 moveDir = transform.TransformDirection(Vector3.forward * runSpeed *angleFactor);
		characterController.SimpleMove(moveDir);					//そのディレクション正しく渡して
		animation.CrossFade("Char_Run");				//歩く動画再生		 
		// Within 1 unit, the next waypoint becomes current. Passing the last one reports GuestComp
		// and destroys the guest.
		if(nextTarget.sqrMagnitude <= 1.0f){			//移動先の座標とゾンビのポジションが同じになったら
			cnt++;	
			if(positionTarget.Length <= cnt){
				gameUI.SendMessage("GuestComp");
				Destroy(gameObject);
			}
		}		
	}
	
	public float FacePlayer(Vector3 targetLocation ,float rotateSpeed) {
		Vector3 localPos;		
		float angle;
		localPos = transform.InverseTransformPoint(targetLocation);
		// Atan2 gives the signed heading in radians, converted to degrees. Each frame's turn is
		// capped at rotateSpeed degrees per second.
		angle = Mathf.Atan2 (localPos.x, localPos.z) * 57.29578f;
		float maxAngle = rotateSpeed * Time.deltaTime;			
		float clampedAngle = Mathf.Clamp(angle, -maxAngle, maxAngle);
		transform.Rotate(0, clampedAngle, 0);
		return angle;
	}
}
