/*
 * Drives an enemy character each frame: while it is neither dead nor reacting to a hit, Update
 * runs Idle, which wanders when the player is out of range, and then findAttack, which closes in
 * and starts the Attack coroutine when the player is in range. FacePlayer turns toward the player
 * a limited amount per frame and returns the full signed angle, which the approach speed and the
 * attack check both use. FallDown sets attacked to pause Update, spawns blood, and then either
 * kills the character or plays a hurt animation and resumes. The dead, attacked and isAttacking
 * flags coordinate the coroutines with Update, and Start must run first because it finds the
 * player, UI and GameManager.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BossAI : MonoBehaviour
{
	public float walkSpeed = 1;
	public float rotateSpeed = 30;
	public float attackSpeed = 1;
	public GameObject peopleTarget;
	public GameObject playerTarget;
	public float health = 40;
	public float damage = 20;
	public CharacterController characterController;
	public CharacterMotor characteMotor;
	public chara_status status_chara;
	public GameObject blood;
	public string sex;
	public string InitStat = "idle";
	public string runType = "walk";
	public Renderer rndr;
	public bool ForSpawn;
	public bool dead;
	
	//sounds
	public AudioClip[] attackSound = new AudioClip[5];
	public AudioClip[] hurtSound = new AudioClip[5];
	public AudioClip[] dieSound = new AudioClip[5];
	public GameObject fBlood;
		
	//my vars
	public float attackDistance = 15;
	float fightDistance = 0.25f;
	/// <summary>
	/// This is compared with a squared distance, so 0.03 means within about 0.17 units of
	/// attackPosition.
	/// </summary>
	float attackRadius = 0.03f;
	float directionTraveltime = 2;
	float idle = 3;
	float idleTime;
	bool idleFlg = false;
	int viewAngle = 20;
	int attackTurnTime = 1;
	/// <summary>
	/// A local-space point 0.519 units ahead; findAttack and Attack measure from it to the player.
	/// </summary>
	Vector3 attackPosition = new Vector3(0,0, 0.519f);
	public bool attacked;
	private double attackedTime;
	
	bool isAttacking;
	float lastAttackTime;
	float nextPauseTime;
	Vector3 distanceToPlayer;
	float timeToNewDirection;
	object oldPosition;
	GameObject gameUI;

	Transform target;
	
	public GameManager globalParam;

	public virtual void Start()
	{
		globalParam = FindObjectOfType(typeof(GameManager)) as GameManager;
		//set player and player position
		playerTarget = GameObject.FindWithTag("player");
		target = playerTarget.transform;
		rndr = GetComponentInChildren(typeof(Renderer)) as Renderer;
		gameUI = GameObject.FindWithTag("GameUI");
		
		//setup states for object
		timeToNewDirection = Random.Range(2f, 9f);
		// Walking and approaching share one random speed per instance.
		attackSpeed = walkSpeed = Random.Range(0.3f, 0.6f);
		idle = Random.Range(2f, 5f);
		animation["attack1"].wrapMode = WrapMode.Once;
		animation["attack1"].wrapMode = WrapMode.Once;
	}
	
	public virtual IEnumerator FallDown(object flg)
	{
		attacked = true;
		yield return new WaitForSeconds(0.5f);

		createBlood(flg);
		
		// A true flag means a killing blow; createBlood has already run with the same flag, so
		// knockback happens only on non-lethal hits.
		if(System.Convert.ToBoolean(flg))//instantDead
		{
			dead = true;
			
			if (globalParam.effectFLG == 1)
			audio.PlayOneShot(dieSound[Random.Range(0,5)]);
			animation.Play("fallToFace");	
			
			GameObject blood;
			blood = Instantiate(fBlood, transform.position, Quaternion.Euler(-90, 0, 0)) as GameObject;
			blood.transform.position += new Vector3(0,0.001f,0);

			yield return new WaitForSeconds(2);
			
			// The controllers are switched off only after the two-second wait, once the fall
			// animation has played.
			characteMotor.enabled = false;
			characterController.enabled = false;
		}
		else
		{
			// The integer Range excludes its maximum, so num is 1, 2 or 3: fallBack plays only on
			// 3, otherwise hit1 or hit2.
			var num = Random.Range(1,4);
			if (globalParam.effectFLG == 1)
			audio.PlayOneShot(hurtSound[Random.Range(0,5)]);
			if(num >= 3)
			{
				animation.CrossFade("fallBack");
				animation.CrossFadeQueued("standUp");				
			}
			else
			{
				var hitStr = "hit" + Random.Range(1, 3).ToString();
				Debug.Log("STR*::" + hitStr);
				animation.Play(hitStr);
			}
			// The flags clear as soon as the reaction animation starts, so Update resumes without
			// waiting for it to finish.
			isAttacking = false;				
			attacked = false;
		}	
	}
	
	public virtual void setSpawn(object flg)
	{
		ForSpawn = System.Convert.ToBoolean(flg);
	}
	/// <summary>
	/// Undoes FallDown's death state by clearing the flags and re-enabling the components it
	/// disabled.
	/// </summary>
	public virtual void resetAll()
	{
		setSpawn(true);
		dead = false;
		isAttacking = false;
		attacked = false;
				
		characteMotor.enabled = true;
		characterController.enabled = true;
		status_chara.resetAll();
	}

	
	//KnockBack
	public virtual IEnumerator KnockBack()
	{
		var startTime = Time.time;
		
		// Pushes the character along the player's facing for 0.2 s at 0.3 to 0.8 units per second.
		var direction = target.transform.TransformDirection(Vector3.forward);
		float speed = Random.Range(0.3f, 0.8f);
		
		while (Time.time < startTime + 0.2f)
		{
			characterController.SimpleMove(direction * speed);
			yield return null;
		}
	}
	
	public virtual void createBlood(object flg)
	{
		var bloodMark = this.blood;
		if(!System.Convert.ToBoolean(flg)) StartCoroutine(KnockBack());
		
		GameObject blood;
		blood = Instantiate(bloodMark, transform.position, transform.rotation) as GameObject;
		// The blood mark is raised 0.96 units above the character's position.
		blood.transform.position += new Vector3(0, 0.96f, 0);
	}
	
	public virtual void Update()
	{		
		// attacked is set for the whole of FallDown, so a hit freezes wandering and attacking.
		if (dead == false && attacked == false)
		{
			Idle();
			findAttack();
			attackedTime = Time.time;
		}
	}
	public virtual void Idle()
	{
		//keep track of the distance from player and other rotation values
		distanceToPlayer = transform.position - target.position;
		
		//slowly rotate to look like we are watching for player
		if(distanceToPlayer.sqrMagnitude >= attackDistance)
		{
			var frand = Random.Range(1, 3);
			
			// Any InitStat other than idle only plays that animation and does not move.
			if(InitStat != "idle")
				animation.CrossFade(InitStat);
			else if(Time.time > timeToNewDirection)
			{
				animation.CrossFade(InitStat);
				idleFlg = true;
			}
			else
			{
				Vector3 direction = transform.TransformDirection(Vector3.forward) * walkSpeed;
				characterController.Move(direction * Time.deltaTime);
				distanceToPlayer = transform.position - target.position;
				animation.CrossFade(runType);
			}
			
			// Wander cycle: at time 10 with idle = 3, the character turns, walks until 12, stands
			// until 15, then turns again. The first walk ends at the absolute time picked in
			// Start.
			if(InitStat == "idle" && idleFlg && Time.time > idleTime)
			{
				var drand = Random.value;
				
				if(Random.value > 0.5)
					transform.Rotate(new Vector3(0,5,0), rotateSpeed);
				else
					transform.Rotate(new Vector3(0,-5,0), rotateSpeed);
				
				idleFlg = false;
				timeToNewDirection = Time.time + directionTraveltime;
				idleTime = timeToNewDirection + idle;
			}
		}
	}
	
	public virtual void findAttack()
	{
		//test location close to attack position and player
		distanceToPlayer = transform.position - target.position;
		if(distanceToPlayer.sqrMagnitude <= attackDistance)
		{
			// Entering range forces InitStat to idle, so after leaving range the character uses
			// the wander cycle.
			InitStat = "idle";
			//findout what axis to attack
			Vector3 locations = transform.TransformPoint(attackPosition) - target.position;
			
			// Get the absolute angle to the target
			float angle = Mathf.Abs(FacePlayer(target.position, 80));
			// Scales approach speed by facing: straight ahead gives 1, 45 degrees off gives 0.5,
			// and 90 or more gives 0, so it turns before moving.
			float adjust = Mathf.Clamp01((90 - angle) / 90 );
			
			if(!isAttacking && locations.sqrMagnitude > attackRadius)//go to attackPosition
			{
				var direction = transform.TransformDirection(Vector3.forward * attackSpeed * adjust);
				characterController.SimpleMove(direction);
				animation.CrossFade(runType);
			}
			else if(!animation.IsPlaying("attack1"))
			{
				// The two-to-three-second cooldown is re-rolled every frame.
				if(Time.time > (lastAttackTime + Random.Range(2.0f, 3.0f)))
				{
					StartCoroutine(Attack());//start attack along fight direction
				}
				else
				{
					animation.CrossFade("idle");
				}
			}			
		}
	}
	
	public virtual IEnumerator Attack()
	{
		// A call made while already attacking only clears the flag.
		if(!isAttacking)//attack is not actived to be set
		{
			isAttacking = true;
			float angle = 0;
			float time = 0;
			Vector3 direction;
			float move = 0;
			
			//do the attack scene first
			angle = FacePlayer(target.position, 80);
			
			// Damage lands only within 20 degrees and with the attack point in reach; outside the
			// angle isAttacking stays set until the next call clears it.
			if(Mathf.Abs(angle) <= viewAngle){
				Vector3 locations = transform.TransformPoint(attackPosition) - target.position;	
				if(locations.sqrMagnitude < attackRadius)
				{
					animation.CrossFade("attack1");
					if (globalParam.effectFLG == 1)
					audio.PlayOneShot(attackSound[Random.Range(0,5)]);

					// Damage is delivered by message to the UI object rather than to the player.
					gameUI.SendMessage("ApplyDamage", damage);
					lastAttackTime = Time.time;
				}
				
				yield return new WaitForSeconds(Random.Range(0.5f,1));
				isAttacking = false;
			}
		}
		else
 	 	{
			isAttacking = false;
		}
	}
	
	public virtual void updateZombie()
	{
		Debug.Log("UPDATE BOSS");
				
		gameUI.SendMessage("updateZombieScore");
	}
	
	 /// <summary>
	 /// Atan2(x, z) gives a signed angle, 0 straight ahead and positive to the right. The turn is
	 /// clamped to rotateSpeed × deltaTime, about 1.33 degrees per frame at 80 and 60 fps, but the
	 /// full angle is returned.
	 /// </summary>
	 public virtual float FacePlayer(Vector3 targetLocation, float rotateSpeed)
	{
		// Get the local position of our target
		var localTargetPosition = transform.InverseTransformPoint(targetLocation);
		
		// Get the angle between the forward axis and our local target
		// position
		float angle = Mathf.Atan2(localTargetPosition.x,
		        localTargetPosition.z) * Mathf.Rad2Deg;
		
		// Make sure our maximum rotation amount is in turn towards
		// the target
		float maxRotateAmount = rotateSpeed * Time.deltaTime;
		
		// Keep our angle within our min/max rotation amounts
		var actual = Mathf.Clamp(angle, -maxRotateAmount, maxRotateAmount);
		// Turn
		transform.Rotate(0, actual, 0);
		
		return angle;
	}
        public virtual void Main()
        {
        }
}
