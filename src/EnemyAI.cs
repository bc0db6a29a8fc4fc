/*
 * Drives one zombie. Each frame, while it is neither dead nor reeling from a hit, it wanders or
 * idles when the target is out of range, and closes in and strikes when the target is within
 * range. The target is the player unless peopleTarget is set and still active. Hits arrive as
 * FallDown from chara_status, which plays a hurt reaction or kills the zombie. Update, the Attack
 * coroutine and FallDown share the isAttacking and attacked flags, and chara_status calls resetAll
 * to reuse a spawned zombie.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
//Normal Enemy AI
public class EnemyAI : MonoBehaviour{
	//Attributes Setting
	public float walkSpeed = 1.0f;
	public float rotateSpeed = 30.0f;
	public float attackSpeed = 1f;
	public GameObject peopleTarget;
	public GameObject playerTarget;
	public float health = 1.0f;
	public float damage = 1;
	public CharacterController characterController;
	public CharacterMotor characteMotor;
	public chara_status status_chara;
	public GameObject blood;
	public GameObject s_blood;
	
	//Render Setting--------
	public string sex;
	public string InitStat ="Zomb_Idle1";
	public string runType = "Zomb_Walk";
	public Renderer rndr;
	//-------------
	public bool ForSpawn = false;
	
	//追加----2014.4.3-----
	public bool dead = false;
	///------------
	
	//Sound
	public AudioClip[] attackSound = new AudioClip[5];
	public AudioClip[] hurtSound = new AudioClip[5];
	public AudioClip[] dieSound = new AudioClip[5];
	
	//一時的など
	public GameObject fBlood;

	//Attacking Attributes
	public float attackDistance = 15.0f;   
	float fightDistance = 0.2f;
	/// <summary>
	/// Compared with the squared distance from the strike point to the target, so 0.2 means roughly
	/// 0.45 units.
	/// </summary>
	float attackRadius = 0.2f;
	float directionTraveltime = 2.0f;
	float idle = 3;             
	float idleTime;    
	bool idleFlg;
	int viewAngle = 20;    
	int attackTurnTime = 1;
	/// <summary>
	/// Strike point one unit straight ahead in local space; TransformPoint turns it into world
	/// space before each distance check.
	/// </summary>
	private Vector3 attackPosition = new Vector3(0,0,1);
	public bool attacked = false;
	double attackedTime;
	bool isAttacking;   
	float lastAttackTime;
	float nextPauseTime;                
	Vector3 distanceToPlayer;
	float timeToNewDirection;
	private object oldPosition;
	private GameObject gameUI;
	private Transform target;
	string[] attackArray = new string[4] {"Char_Push","Zomb_Attack1A","Zomb_Attack2","Zomb_Attack3"};
	string attackWay;
	public GameManager globalParam;
	public AnimationControl scriptMain;
		

	public virtual void Start (){
		globalParam =  (GameManager)FindObjectOfType(typeof(GameManager));

		playerTarget = GameObject.FindWithTag("player");
		target = playerTarget.transform;
		
		// characterType is shifted down by one to index CharaDamage, so type 1 reads element 0.
		damage = globalParam.CharaDamage[globalParam.characterType-1];
		
		scriptMain =  (AnimationControl)playerTarget.GetComponentInChildren(typeof(AnimationControl));
		
		//if peopleTarget exists, takes target.
		if(peopleTarget != null)target = peopleTarget.transform;
		gameUI = GameObject.FindWithTag("GameUI");
		rndr =  (Renderer)GetComponentInChildren(typeof(Renderer));
		
		string mats = globalParam.getMaterial("m",1);//the first argument is zombie sex //Zomb man material set no.2
		rndr.material = Resources.Load(mats) as Material;
		
		//for Feed
		if(InitStat =="Zomb_Feed") attackDistance = 3;
		
		//walking zombie
		if (runType =="Zomb_Walk") {
			// timeToNewDirection is compared with Time.time, so the first wander ends at a game
			// time between 2 and 9 seconds.
			timeToNewDirection = Random.Range(2f, 9f);
			// Walking zombies close in on the target at the same slow speed they wander with.
			attackSpeed =walkSpeed = Random.Range(0.3f, 0.6f);
			idle = Random.Range(2f, 5f);
			
		}
		//running zombie
		else { 
			timeToNewDirection = Random.Range(2f, 9f);
			walkSpeed = Random.Range(3.0f, 5.0f);
			attackSpeed = 2.0f;
			idle = Random.Range(2f, 5f);
		}
		
	}
	
	//called from Animation Event
	public virtual IEnumerator FallDown(object flg){
		// Setting attacked stops Update, and chara_status.ApplyDamage ignores further hits until
		// this reaction clears the flag.
		attacked = true;
		yield return new WaitForSeconds(0.6f);
		//Kill Zombie
		createBlood(flg);
		if(System.Convert.ToBoolean(flg)){
			dead = true;//追加　2014.4.3
			// Random.Range with ints excludes the upper bound, so 0 to 4 indexes the five clips.
			if(globalParam.effectFLG == 1) audio.PlayOneShot(dieSound[Random.Range(0,5)]);
			
		//death animation ////とりあえず、ぶっ倒れる仕様にする 2014.3.31//
			animation.Play ("Zomb_Die1");
			// Marks chara_status dead, and resetAll clears it again, which also re-enables the
			// motor and controller switched off below.
			status_chara.setDead();
			
			GameObject effectBlood;
			effectBlood=  (GameObject)Instantiate(fBlood,transform.position,Quaternion.Euler(-90,0,0));
			effectBlood.transform.position =effectBlood.transform.position + new Vector3(0,0.001f,0);


			yield return new WaitForSeconds (2);
			characteMotor.enabled = false;
			characterController.enabled =false;
		}else{
			//Play hurt animation
			int rand = Random.Range(1,4);
			if(globalParam.effectFLG == 1) audio.PlayOneShot(hurtSound[Random.Range(0,5)]);
			// rand is 1, 2 or 3, so one hit in three knocks the zombie down and queues the get-up
			// animation.
			if( rand >=3){
				animation.CrossFade("Zomb_Die1");
				animation.CrossFadeQueued("Zomb_GetUp");
			}else{
				animation.Play ("Zomb_Melee3");
			}
			isAttacking = false;
			attacked = false;
		}
	
		
	}
	
	public virtual void setSpawn(object flg){
		ForSpawn = (bool)flg;
	}
	
	public virtual void resetAll(){
		print ("CALL BY REC");
		setSpawn(true);
		dead = false;
		isAttacking = false;
		attacked = false;
		characteMotor.enabled = true;
		characterController.enabled =true;
		status_chara.resetAll();
		
	}
	
	public virtual IEnumerator KnockBack(){
		float startTime = Time.time;
		// The push follows the target's facing, so the zombie slides away from whoever it faces,
		// for 0.2 seconds.
		Vector3 direction = target.transform.TransformDirection(Vector3.forward);
		float speed = Random.Range(0.3f,0.8f); 
		while (Time.time < startTime + 0.2f) {
			
			characterController.SimpleMove(direction * speed);
			yield return  null;
		}
		
	}
	
	//blood When the zombie hits the axe
	public virtual void createBlood(object flg){
		GameObject BloodClone = blood;
		
		////if is not dead///
		if(!System.Convert.ToBoolean(flg)){
			// Only non-lethal hits knock back; killing hits use the plain blood prefab.
			StartCoroutine(KnockBack());
			BloodClone = s_blood;
		}
		
		GameObject effectBlood;
		effectBlood=  (GameObject)Instantiate(BloodClone,transform.position,transform.rotation);
		effectBlood.transform.position =effectBlood.transform.position + new Vector3(0,0.8f,0);

	}
	
	public virtual void Update (){
		
		// Both flags freeze all movement and attack decisions while a hit reaction or death plays
		// out.
		if( !dead && ! attacked){
	
		//if no target,chace playet 
		if(target == null) target = playerTarget.transform;
		else if(peopleTarget != null && ! peopleTarget.active)target = playerTarget.transform;

		Idle ();
		findAttack ();
		attackedTime = Time.time;
		
		}
	
	}
	
	public virtual void Idle ()
	{
		//distance check
		distanceToPlayer = transform.position - target.position;
		// attackDistance is checked against the squared distance, so 15 keeps wandering beyond
		// about 3.9 units and a feeding zombie's 3 beyond about 1.7. Inside that range findAttack
		// alone moves the zombie.
		if(distanceToPlayer.sqrMagnitude <  attackDistance) return;
		
		//放浪するかどうか
		int way = Random.Range(1,3);
		
		

		//debug here!--------move only xyz--------
		Debug.DrawLine(transform.position, target.position, Color.green);
		
		//for feed request
		if( InitStat != "Zomb_Idle1" )  animation.CrossFade(InitStat);
		else if ( Time.time > timeToNewDirection ) {
			animation.CrossFade(InitStat);
			idleFlg = true;
		}
		else{
			//walk about----------------
			Vector3 walkForward =transform.TransformDirection(Vector3.forward)* walkSpeed;
			characterController.Move(walkForward * Time.deltaTime);
			distanceToPlayer = transform.position - target.position;
			animation.CrossFade(runType);
			
		}
	 
		//new, rotate pos for man/only an idle
		if(InitStat == "Zomb_Idle1" && idleFlg && Time.time > idleTime  ){
			float dom = Random.value;
		if(Random.value > 0.5f) transform.Rotate(new Vector3(0,5,0),rotateSpeed);
		else transform.Rotate(new Vector3(0,-5,0),rotateSpeed);
			idleFlg = false;
			timeToNewDirection = Time.time + directionTraveltime;
			idleTime = timeToNewDirection + idle;
		}
		
		
	}
	
	public virtual void findAttack (){
		//一応アングルおいとく
		distanceToPlayer = transform.position - target.position;
		
		if( distanceToPlayer.sqrMagnitude <= attackDistance){
			
		//return feed01 animation
		InitStat = "Zomb_Idle1";

		
		//attackRadius
		Vector3 localAttackPos = transform.TransformPoint(attackPosition);
		Vector3 localTargetPos = localAttackPos - target.position;
		// Sp scales the approach by facing, so a 45 degree angle gives half speed, and 90 or more
		// stops forward motion while FacePlayer keeps turning.
		float GetDistance = Mathf.Abs( FacePlayer(target.position, 80.0f));
		float Sp = Mathf.Clamp01( (90 -GetDistance)/90);
		
			     	
		//does not Sequre Attacked /// angle
		if(!isAttacking  &&  (localTargetPos.sqrMagnitude > attackRadius )){
			
			Vector3 walkVector =transform.TransformDirection( Vector3.forward *attackSpeed * Sp);
			characterController.SimpleMove(walkVector);
			animation.CrossFade(runType);
		} 
			else if( !animation.IsPlaying(attackWay) ){
						// A zombie waits at least three seconds after a landed strike before
						// attacking again.
						if( Time.time <= lastAttackTime + 3f ) animation.CrossFade("Zomb_Idle1");
						else {
							if(peopleTarget != null) StartCoroutine(Attack());
							else if( !scriptMain.getAttackingFLG()) StartCoroutine(Attack());
							else animation.CrossFade("Zomb_Idle1");
							
						}
			} 
		}
	}
	
	public virtual IEnumerator Attack (){
	
		if(!isAttacking ){
			isAttacking = true;
			
		
			
			// Start an attack so set the state
			float angle = 0;
			float time = 0;
			Vector3 direction;
			float move = 0;
			
			angle = FacePlayer(target.position,80.0f);
	
			// Leaving here keeps isAttacking true; the next call from findAttack falls into the
			// else branch, which only clears it.
			if(Mathf.Abs(angle) > viewAngle) yield break;

				Vector3 locations = transform.TransformPoint(attackPosition) - target.position;
				
				// The strike lands only if the target is within the strike radius at this moment;
				// otherwise the coroutine still waits before clearing isAttacking.
				if(locations.sqrMagnitude < attackRadius){
					attackWay = attackArray[Random.Range(0, attackArray.Length)];
					animation.Play(attackWay);
					animation[attackWay].speed =1.0f;
					//Sound play
					if(globalParam.effectFLG == 1)audio.PlayOneShot(attackSound[Random.Range(0,5)]);
				
				//find a player to hit////losing target
					if( peopleTarget != null){
						
						if(peopleTarget.active) peopleTarget.SendMessage("ApplyDamage");
						else{
							peopleTarget = null;
							target = playerTarget.transform;
						}
					}
					else{
						if(target == null)  target = playerTarget.transform;
						// Damage to the player goes to the GameUI object, while people targets
						// receive ApplyDamage with no amount.
						gameUI.SendMessage("ApplyDamage",damage);
					}
					
					
					
					lastAttackTime = Time.time;
				}
		
			
			// Integer range gives a 3, 4 or 5 second pause before the zombie can start another
			// attack.
			yield return new WaitForSeconds(Random.Range(3,6));
			isAttacking = false;
			
		}else{
			isAttacking = false;
		}
	}
	

	public virtual void updateZombie(){
		//THERE!
		print ("UPDATE ZOMBIE");
		gameUI.SendMessage("updateZombieScore");
	}
	
	//face direction
	public virtual float FacePlayer(Vector3 targetLocation, float rotateSpeed) {
		
		
       // InverseTransformPoint puts the target in local space, so Atan2(x, z) is the signed angle
       // off straight ahead, positive to the right.
       Vector3 targetDir = transform.InverseTransformPoint(targetLocation);    
       float targetAngle = Mathf.Atan2(targetDir.x, targetDir.z) * Mathf.Rad2Deg;
        float angle = rotateSpeed * Time.deltaTime;
       // The turn per frame is capped at rotateSpeed times deltaTime, about 1.3 degrees at 80 per
       // second and 60 frames.
       float rotateAngle = Mathf.Clamp(targetAngle, -angle, angle);
        transform.Rotate(0, rotateAngle, 0);
		 // Returns the full remaining angle, not the step taken, so callers can tell how far off
		 // target the zombie still faces.
		 return targetAngle;
    }
}
