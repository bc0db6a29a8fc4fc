/*
 * Drives a player character by reading movement and fight input, moving a CharacterController in
 * physics steps, playing animations and sounds, and damaging nearby objects tagged zombie. Update
 * records a Fight press, and FixedUpdate then calls UpdateSmoothedMovementDirection, which either
 * turns input into a direction and speed or starts the DidPunch coroutine. DidPunch, specialAttack
 * and setAction share the busy flag: while it is set, FixedUpdate skips moving and switching
 * between idle and run, and checkHit stays true. Start sets up the clips and pulls run speed, hit
 * points and the weapon from the GameManager.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (CharacterController))]
public class AnimationControl1 : MonoBehaviour
{
	public float walkMaxAnimationSpeed = 0.75f;
	public float runMaxAnimationSpeed = 1.0f;
	public bool isMobile = false;
	//Sounds
	public AudioClip[] attackSound = new AudioClip[10];
	public AudioClip[] hurtSound = new AudioClip[10];
	public AudioClip[] dieSound = new AudioClip[5];
	public AudioClip[] swooshSound = new AudioClip[5];

	//effect
	public GameObject trojanEffect;
	public GameObject oiEffect;
	/// <summary>
	/// While true, FixedUpdate skips Move and the animation choice, and
	/// UpdateSmoothedMovementDirection keeps the last direction and speed.
	/// </summary>
	private bool busy = false;

	private CharacterState _characterState;
	
	public CharacterController controller;
	
	public AudioClip specialAudio;
	
	private bool    movingBack;
	private bool    isMoving;
	private float   moveSpeed; 
	private Vector3 moveDirection = Vector3.zero; 
	private float   verticalSpeed ;
	public float speedSmoothing = 10.0f;
	public float rotateSpeed = 500f;
	private float walkSpeed = 2f;
	private float runSpeed = 2.6f;
	/// <summary>
	/// Base damage read from the GameManager character data; updateWeapon adds the weapon strength
	/// to it.
	/// </summary>
	private float CharaHitPoint;
	/// <summary>
	/// Held true during the react window of setAction; DidPunch started then sets busy and returns
	/// before attacking.
	/// </summary>
	private bool attackedFLG = false;
	public bool attackingFLG = false;
	public float punchSpeed = 0.5f;
	public float punchHitTime = 0.1f;
	public float punchTime = 1.1f;
	public Vector3 punchPosition = new Vector3(0f, 0.8f, 0.4f);
	public float punchRadius;
	public int HitPoints = 10;
	public bool checkHit = false;

	public GameManager globalParam;
	public GameObject mountWeapon;
	public GameObject currentWeapon;

	[HideInInspector]
	public Vector3 inputMove = Vector3.zero;
	[HideInInspector]
	public float inputRun = 0f;
	[HideInInspector]
	public bool inputFire = false;

	public GameObject gameUI;
	// A Fight press seen in Update, kept for the next physics step.
	private bool fightPressed = false;
	
	/// <summary>
	/// Clips loop by default; the attack and react clips play once and stop. Kick plays at 2.5
	/// times speed and weapon at 2 times speed.
	/// </summary>
	public virtual void  Start ()
	{
		gameUI = GameObject.FindWithTag ("GameUI");
		moveDirection = transform.TransformDirection(Vector3.forward);
		animation.wrapMode = WrapMode.Loop;
		animation["punch"].wrapMode = WrapMode.Once;
		animation["punch1"].wrapMode = WrapMode.Once;
		animation["weapon"].wrapMode = WrapMode.Once;
		animation["kick"].wrapMode = WrapMode.Once;
		animation["react"].wrapMode = WrapMode.Once;
		animation["kick"].speed = 2.5f;
		animation["weapon"].speed = 2f;
		animation.Stop ();
		this.setCurrentStatus();
	}
	
	public virtual void setCurrentStatus ()
	{
		// With no GameManager, runSpeed stays 2.6, HitPoints stays 10, punchRadius keeps its
		// inspector value and no weapon is mounted.
		globalParam = (GameManager)FindObjectOfType(typeof(GameManager));
		if (globalParam != null){
			var _character = globalParam.getCharacter();
			runSpeed = System.Convert.ToSingle(_character["speed"]);
			CharaHitPoint = System.Convert.ToSingle(_character["hit"]);
			updateWeapon();
		}
	}
	
	/// <summary>
	/// Weapon id 1 has no mounted model, so any existing instance is destroyed. Any other id
	/// replaces the old instance with a new one parented to mountWeapon so it follows the hand.
	/// Needs globalParam set, since it is not null-checked here.
	/// </summary>
	public virtual void  updateWeapon() {
			var _weapon = globalParam.getWeaponInfo();
			if (globalParam.currentWeapon.id != 1) {
				if (currentWeapon != null)
				{
					Destroy(currentWeapon);
					currentWeapon = null;
				}
				currentWeapon = Instantiate(_weapon.targetObject,
					mountWeapon.transform.position,
					mountWeapon.transform.rotation) as GameObject;
				currentWeapon.transform.parent = mountWeapon.transform;
				currentWeapon.transform.position = mountWeapon.transform.position;
			} else if (currentWeapon != null ){
					Destroy(currentWeapon);
					currentWeapon = null;
			}

			// The sum is truncated: strength 5 plus a hit value of 3.7 gives 8.
			HitPoints = (int)(_weapon.strength + CharaHitPoint);
			punchRadius = _weapon.distanceRadius;
	}
	
	public virtual void UpdateSmoothedMovementDirection(){
		var cameraTransform = Camera.main.transform;
		var forward = cameraTransform.TransformDirection(Vector3.forward);
		forward.y = 0;
		forward = forward.normalized;
		// Right is forward turned 90 degrees about Y: forward (0,0,1) gives right (1,0,0).
		var right = new Vector3(forward.z, 0, -forward.x);
	
		var v = Input.GetAxisRaw("Vertical");
		var h = Input.GetAxisRaw("Horizontal");
		
		// Consumes the stored press. A press made while the weapon clip is still playing is
		// dropped.
		checkHit = fightPressed && !animation.IsPlaying("weapon");
		fightPressed = false;

		if (isMobile)
		{
			// On mobile the fire input replaces the Fight button, and inputMove replaces the axes
			// only when not firing.
			checkHit = inputFire;
			if (checkHit == false){
				v = inputMove.z;
				h = inputMove.x;
			}
		}
		
		if (busy) checkHit = true;
		
		// Forward flattens to zero when the camera looks straight up or down, so world axes are
		// used instead.
		if (forward == Vector3.zero && right == Vector3.zero)
		{
		    forward = new Vector3(0, 0, 1);
		    right = new Vector3(1, 0, 0);
		}
		
		if (v >= -0.2f)
		    movingBack = false;
		else
		    movingBack = true;
	
	    isMoving = Mathf.Abs (h) > 0.1f || Mathf.Abs (v) > 0.1f;
		var targetDirection = h * right + v * forward;

		// While checkHit is true, direction and speed keep their previous values.
		if (checkHit){
			if (busy == false)
				StartCoroutine (DidPunch());
		}
		else {
			if (targetDirection != Vector3.zero){
				// At or above 1.8 (0.9 of walkSpeed 2) the direction turns gradually, e.g. 500
				// times 0.02 s gives 10 degrees per step. Below that it snaps to the input.
				if (moveSpeed >= walkSpeed * 0.9f) {
			    	moveDirection = Vector3.RotateTowards(moveDirection, targetDirection, rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 1000.0f);
			    	moveDirection = moveDirection.normalized;
				} else {
			    	moveDirection = targetDirection.normalized;
				}
			}
			var smoothness = speedSmoothing * Time.deltaTime;
		
		    // Squared length capped at 1, so full diagonal input gives 1 rather than 2, and half
		    // input on one axis gives 0.25. Lerp then closes speedSmoothing times deltaTime of the
		    // gap, e.g. 10 times 0.02 = 0.2 per step.
		    var targetSpeed = Mathf.Min(targetDirection.sqrMagnitude, 1.0f);
	
		    _characterState = CharacterState.Running;
	
		    targetSpeed *= runSpeed;
			moveSpeed = Mathf.Lerp(moveSpeed, targetSpeed, smoothness);
		}
	}
	
	// A button-down lasts one rendered frame, which may have no physics step.
	public virtual void Update ()
	{
		if (Input.GetButtonDown("Fight")) fightPressed = true;
	}
	
	public virtual void FixedUpdate ()
	{
		UpdateSmoothedMovementDirection();
	
		if (!busy)
		{
			var movement = moveDirection * moveSpeed + new Vector3 (0, verticalSpeed, 0);
			movement *= Time.deltaTime;

			controller.Move(movement);
	
		    // The run clip, or run_weapon for weapon ids of 5 and up, plays at the actual speed
		    // clamped to runMaxAnimationSpeed, so a speed of 2.6 plays at 1.0.
		    if (controller.velocity.magnitude < 0.1f) {
		        animation.CrossFade("idle");
	    	} else {
		    	if(_characterState == CharacterState.Running) {
					var _weapon = "run";
					if (globalParam != null && globalParam.currentWeapon.id >= 5) _weapon = "run_weapon";
			        	animation.CrossFade(_weapon);
						animation[_weapon].speed = Mathf.Clamp(controller.velocity.magnitude, 0.0f, runMaxAnimationSpeed);
		    		}
	    	}
		}
		// Applied even while busy. moveDirection starts as the facing direction and is kept
		// normalized.
		transform.rotation = Quaternion.LookRotation(moveDirection);
	}
	
	/// <summary>
	/// A float roll in 0 to 3 below 0.5 (one chance in six) kicks; otherwise the weapon clip plays
	/// with a swoosh. useWeapon goes to the UI for every enemy in reach, even outside the cone. The
	/// flags clear after 0.8 s.
	/// </summary>
	public virtual System.Collections.IEnumerator  DidPunch (){
		attackingFLG =true;
		
		if (busy) yield break;
    	
		busy = true;
		
		if (attackedFLG) yield break;
		 
    	var Wangle = 45f;

		// Indices 0 to 4 and 0 to 9 match the default array sizes of 5 and 10.
		var ran = Random.Range (0f, 3f);
		if (ran < 0.5f) {
			animation.CrossFade ("kick");
		} else {
			audio.PlayOneShot (swooshSound[Random.Range(0,5)] );
			animation.CrossFade ("weapon");
		}

		audio.PlayOneShot(attackSound[Random.Range(0,10)]);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("zombie");
		for (var i = 0; i < enemies.Length; i++) {
			chara_status enemy = enemies[i].GetComponent(typeof(chara_status)) as chara_status;
			// Skip over empty slots
			if (enemy == null)
				continue;
			
			Vector3 distance = transform.position - enemy.transform.position;
			// Squared distances are compared, so the reach is punchRadius units, the radius the
			// gizmo draws.
			if (distance.sqrMagnitude < punchRadius * punchRadius) {
				if (CheckAngle(enemy.transform.position, Wangle) == true ) {
					enemy.SendMessage("ApplyDamage",HitPoints);
				}
				gameUI.SendMessage("useWeapon");
			}
			
    	}
    
    	busy  = true;
    	checkHit = true;
    	inputFire = true;
    	
		yield return new WaitForSeconds(0.8f);
		inputFire = false;
		checkHit = false;
		busy = false;
		attackingFLG =false;
	}
	
	/// <summary>
	/// Enemies closer than the square root of 5, about 2.24 units, take 100 damage whatever the
	/// facing. Needs globalParam set for the effect choice.
	/// </summary>
	public virtual System.Collections.IEnumerator specialAttack() {
		busy = true;
   		animation.CrossFade("weapon",0.2f);

		audio.PlayOneShot(specialAudio);

		GameObject[] enemies = GameObject.FindGameObjectsWithTag("zombie");
		for (var i = 0; i < enemies.Length; i++) {
			chara_status enemy = enemies[i].GetComponent(typeof(chara_status)) as chara_status;
			// Skip over empty slots
			if (enemy == null)
				continue;

		    Vector3 distance = transform.position - enemy.transform.position;
   			if (distance.sqrMagnitude < 5 ) {
		        enemy.SendMessage("ApplyDamage",100f);
   			}
    	}
    	
    	if (globalParam.characterType == 2) Instantiate(trojanEffect, transform.position, transform.rotation); else Instantiate(oiEffect, transform.position, transform.rotation);
	
		var startTime = Time.time; 
  	// busy is set again each frame for 1.3 s, so another coroutine clearing it in that window does
  	// not end the attack early.
  	while (Time.time < startTime + 1.3f) {
    	busy  = true;
    	checkHit = false;
    	yield return null;
    }
    	inputFire = false;
		checkHit = false;
		busy = false;
	}
	
    /// <summary>
    /// Vector3.Angle is unsigned from 0 to 180, so 45 accepts a 90 degree cone. The target vector
    /// is not flattened, so height difference widens the angle.
    /// </summary>
    public virtual bool CheckAngle(Vector3 position , float ang){
        //自分→ターゲットの向きを求めて、Y軸上の0度の向きを求めて角度比較
        // 前方ベクトル取得
        var vec = transform.TransformDirection(Vector3.forward);
        // ターゲットへのベクトルを求める
        var vec_target = position - transform.position;
        // ２つのベクトルからなす角度を求める
        var angle = Vector3.Angle(vec, vec_target);
		bool judge = angle < ang;
		
        return judge;
    }
    
    public virtual void OnDrawGizmosSelected(){
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.TransformPoint(punchPosition), punchRadius);
    }
    
	/// <summary>
	/// "die" only plays a sound. "react" also plays the clip and holds busy and attackedFLG for 0.6
	/// s, set again each frame. Other strings do nothing.
	/// </summary>
	public virtual System.Collections.IEnumerator setAction (string str)
	{
		if (str == "die"){
	   		// Random.Range with integers excludes the upper bound, so 5 lets all five die clips
	   		// be chosen.
	   		audio.PlayOneShot( dieSound[Random.Range(0,5)] );
	   	} else if (str == "react") {
	   		// The upper bound 10 is exclusive, so each of the ten hurt clips can play.
	   		audio.PlayOneShot (hurtSound[Random.Range(0,10)] );
	    	animation.CrossFade (str);
    		var startTime = Time.time;
  	while (Time.time < startTime + 0.6f) {
    	attackedFLG = true;
    	busy        = true;
    	yield return null;
    }
    	busy = false;
    	attackedFLG = false;
	   }
	}
	
	/// <summary>
	/// Atan2 of x and z gives a signed yaw, positive to the right. The turn is limited to
	/// rotateSpeed times deltaTime, e.g. 180 times 0.02 s gives at most 3.6 degrees. The full angle
	/// is returned so a caller can tell when it faces the target. The parameter hides the
	/// rotateSpeed field.
	/// </summary>
	public virtual float FacePlayer (Vector3 targetLocation, float rotateSpeed){
        //自キャラから、ターゲットに向かうローカルを求める
        Vector3 local_target = transform.InverseTransformPoint(targetLocation);

        //回転すべき角度を求める
        float angle = Mathf.Atan2(local_target.x, local_target.z) * Mathf.Rad2Deg;

        //rotateSpeedを超えないように調整する
        var max_angle = rotateSpeed * Time.deltaTime;
        
        float rotAngle = Mathf.Clamp(angle, -max_angle, max_angle);
        	transform.Rotate(0, rotAngle, 0);
		return angle;
   }
   
	public virtual void setVisible (){
	  // Disables every child Renderer, which hides the character.
	  foreach (Renderer childRenderer in GetComponentsInChildren(typeof(Renderer))) if (childRenderer) childRenderer.enabled = false;
	}
	public virtual bool getAttackingFLG (){
		return attackingFLG;
	}

}
