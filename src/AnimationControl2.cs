/*
 * Drives a player character on a CharacterController: each physics step it reads keyboard or
 * on-screen input, turns it into camera-relative movement with smoothed speed and turning, and
 * crossfades idle or run clips. A Fight press is caught in Update and used in the next
 * FixedUpdate, which starts the DidPunch coroutine to damage nearby "zombie" objects via
 * SendMessage("ApplyDamage"). The shared busy flag blocks movement and further attacks while
 * DidPunch, specialAttack or setAction run. Run speed, hit points, enemy cap and the mounted
 * weapon come from a GameManager through setCurrentStatus and updateWeapon, called from Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent (typeof(CharacterController))]
public class AnimationControl2 : MonoBehaviour {
	public float 		walkMaxAnimationSpeed = 0.75f;
    public float 		runMaxAnimationSpeed = 1.0f;
	public bool			isMobile;
    public AudioClip[]  attackSound = new AudioClip[10];
	public AudioClip[]  hurtSound = new AudioClip[10];
	public AudioClip[]  dieSound = new AudioClip[5];
    public AudioClip[]  swooshSound = new AudioClip[5];
	public GameObject   trojanEffect;
    public GameObject   oiEffect;
	
	/// <summary>
	/// While true, FixedUpdate skips moving the controller and UpdateSmoothedMovementDirection
	/// forces checkHit on, which freezes moveDirection and moveSpeed; the attack and hurt
	/// coroutines set and clear it.
	/// </summary>
	private bool 		busy = false;
	private CharacterState _characterState;
	public 	CharacterController controller;
	public 	AudioClip   specialAudio;
    private bool movingBack = false;
    private bool isMoving = false;
    private float moveSpeed = 0.0f;
    private Vector3 moveDirection = Vector3.zero;
    private float verticalSpeed = 0.0f;
	public 	float speedSmoothing = 10.0f;
    public 	float rotateSpeed = 500.0f;
    private float walkSpeed = 2.0f;
	private float runSpeed = 2.6f;
	private float CharaHitPoint;
	/// <summary>
	/// Most enemies one punch may hit; overwritten from the character's "numEnemy" entry.
	/// </summary>
	private int   numEnemy = 1;
    /// <summary>
    /// Set during a hurt reaction and after death; DidPunch stops before attacking while it is set.
    /// </summary>
    private bool attackedFLG = false;
	public 	bool attackingFLG = false;
    public 	GameObject blood;
	public 	float punchSpeed = 0.5f;
	public 	float punchHitTime = 0.1f;
	public 	float punchTime = 1.1f;
	public 	Vector3 punchPosition = new Vector3(0, 0.8f, 0.4f);
	public 	float punchRadius;
    public 	int HitPoints = 10;
	public 	bool checkHit = false;
	public 	GameManager globalParam;
	
	public 	GameObject mountWeapon;
	public 	GameObject currentWeapon;
	[HideInInspector]
	public 	Vector3 inputMove = Vector3.zero;
	[HideInInspector]
	public 	float   inputRun = 0;
    [HideInInspector]
	public  bool    inputFire = false;
	public GameObject gameUI;
	
	
	bool dieFLG = false;
	// A Fight press seen in Update, kept for the next physics step.
	bool fightPressed = false;
	
	
	/// <summary>
	/// Every clip loops by default, but the attack, death and hurt clips play once; kick runs at
	/// 2.5x and weapon at 2x speed.
	/// </summary>
	public void Start(){
		gameUI = GameObject.FindWithTag ("GameUI");
        moveDirection = transform.TransformDirection(Vector3.forward);
        animation.wrapMode = WrapMode.Loop;
        animation["punch"].wrapMode = WrapMode.Once;
		animation["punch1"].wrapMode = WrapMode.Once;
		animation["weapon"].wrapMode = WrapMode.Once;
		animation["kick"].wrapMode = WrapMode.Once;
		animation["die"].wrapMode = WrapMode.Once;
		animation["react"].wrapMode = WrapMode.Once;
		animation["kick"].speed = 2.5f;
		animation["weapon"].speed = 2;
		animation.Stop();
		setCurrentStatus();
	}
	
	/// <summary>
	/// Without a GameManager, runSpeed stays 2.6 and numEnemy stays 1, and updateWeapon is skipped,
	/// so HitPoints and punchRadius keep their inspector values.
	/// </summary>
	public void setCurrentStatus(){
		globalParam = (GameManager)FindObjectOfType(typeof(GameManager));
		if(globalParam != null){
			Hashtable character = globalParam.getCharacter();
        	runSpeed	 = System.Convert.ToSingle(character["speed"]);
			CharaHitPoint = System.Convert.ToSingle(character["hit"]);
			numEnemy      = System.Convert.ToInt32(character["numEnemy"]);
			updateWeapon();
		}
		
	}
	
	public void updateWeapon(){	
		WeaponInfo weapon = globalParam.getWeaponInfo();
		// Weapon id 1 mounts no model; any other id replaces the current model with a new instance
		// of weapon.targetObject parented to mountWeapon.
		if(globalParam.currentWeapon.id != 1){
			if(currentWeapon != null){
				Destroy(currentWeapon);
				currentWeapon=null;
			}
			currentWeapon = Instantiate ( weapon.targetObject, mountWeapon.transform.position, mountWeapon.transform.rotation ) as GameObject;
			currentWeapon.transform.parent = mountWeapon.transform;
			currentWeapon.transform.position = mountWeapon.transform.position;
		}else{
			if(currentWeapon != null){
				Destroy(currentWeapon);
				currentWeapon=null;
			}
		}
		
		// The sum is truncated: strength 5 plus hit 3.7 gives HitPoints 8.
		HitPoints = (int)(weapon.strength + CharaHitPoint);
		punchRadius = weapon.distanceRadius;
	}
	
    /*
     * 以下はプレイヤーのキャラクターのコントロールを行うスクリプト
     */
    public void UpdateSmoothedMovementDirection() {
        Transform cameraTransform = Camera.main.transform;
        // カメラから見て「前」
        Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
        // Dropping y keeps camera pitch from tilting movement.
        forward.y = 0;
        forward = forward.normalized;
 
        // カメラから見て「右」
        Vector3 right = new Vector3(forward.z, 0, -forward.x);
        float v = Input.GetAxisRaw("Vertical");
        float h = Input.GetAxisRaw("Horizontal");
		
		// fightPressed is cleared on every step, so one press yields at most one check, and it is
		// ignored while the weapon clip plays.
		checkHit = (fightPressed && !animation.IsPlaying("weapon"));
		fightPressed = false;
		// On mobile, inputFire replaces the Fight button, and the inputMove stick only steers
		// while not firing.
		if(isMobile){
			checkHit=inputFire;
			if(!checkHit){
				v =  inputMove.z;
				h =  inputMove.x;
			}
		}
		
		if(busy)	checkHit = true;
			
		
		
		
		
        if (forward == Vector3.zero && right == Vector3.zero) {
            forward = new Vector3(0, 0, 1);
            right = new Vector3(1, 0, 0);
        }
       
        //バックしてるか否かの判定
        if (v < -0.2f) {
            movingBack = true;
        } else {
            movingBack = false;
        }
       
        //動いてるか否かの判定
        bool wasMoving = isMoving;
        isMoving = Mathf.Abs(h) > 0.1f || Mathf.Abs(v) > 0.1f;
       
        Vector3 targetDirection = h * right + v * forward;
 
        //パンチ
        if (checkHit) {
			if(!busy) StartCoroutine(DidPunch()); //パンチを打つ
        } else {
			if(targetDirection != Vector3.zero){
				// Below 90% of walkSpeed (1.8) the character snaps to the input direction; faster,
				// it turns at most rotateSpeed degrees per second, 10 degrees per step with a 0.02
				// s step.
				if(moveSpeed < walkSpeed * 0.9f){
					moveDirection = targetDirection.normalized;
				}else{
					moveDirection = Vector3.RotateTowards(moveDirection,targetDirection,rotateSpeed*Mathf.Deg2Rad*Time.deltaTime,1000.0f);
					moveDirection = moveDirection.normalized;
				}
			}
			float curSmooth = speedSmoothing * Time.deltaTime;
			// A full diagonal has sqrMagnitude 2, capped at 1, so diagonals are no faster; half
			// stick on one axis gives 0.25 of runSpeed.
			float targetSpeed = Mathf.Min(targetDirection.sqrMagnitude, 1);
			targetSpeed *= runSpeed;
			_characterState = CharacterState.Running;
			// With a 0.02 s step the factor is 10 * 0.02 = 0.2, so speed closes a fifth of the gap
			// each step.
			moveSpeed = Mathf.Lerp(moveSpeed, targetSpeed, curSmooth);
		}
    }
    
    // A button-down lasts one rendered frame, which may have no physics step.
    public void Update() {
		if(Input.GetButtonDown("Fight")) fightPressed = true;
    }
    
    public void FixedUpdate() {
        UpdateSmoothedMovementDirection();
       	
		if(!busy){
        // Movement speed
       		Vector3 movement = moveDirection * moveSpeed + new Vector3 (0, verticalSpeed, 0);
	        movement *= Time.deltaTime;
 
	        // Move the controller
	        controller.Move(movement);
	       //アニメーションコントロール
	        if(controller.velocity.magnitude < 0.1f){
	            animation.CrossFade("idle");
	        }else {
	            //走りモーション
				if(_characterState == CharacterState.Running) {
					string weapon = "run";
					// Weapon ids 5 and up use the run_weapon clip.
					if(globalParam != null && globalParam.currentWeapon.id >= 5) weapon = "run_weapon";
					animation.CrossFade(weapon);
	                // Playback speed tracks the controller's actual speed, capped at
	                // runMaxAnimationSpeed.
	                animation[weapon].speed = Mathf.Clamp(controller.velocity.magnitude, 0.0f, runMaxAnimationSpeed);
	            } 
	        }
        
		}
        // Facing follows moveDirection on every step, even while busy.
        transform.rotation = Quaternion.LookRotation(moveDirection);
    }
   
    //アニメーション処理
	public IEnumerator DidPunch() {
		// Set before the busy check, so getAttackingFLG reports true even for a call that returns
		// at once.
		attackingFLG = true;
		if(busy) yield break;
		busy = true;
		
		if(attackedFLG) yield break;
		//音を立てて打つ
		float Wangle = 45;
		// Below 0.5 of a 0 to 3 range, about one punch in six is a kick.
		float ran = Random.Range(0f, 3f);
        string str_an = "kick";
		if(ran < 0.5f){
			animation.CrossFade("kick");
		}else{
            str_an = "weapon";
			animation.CrossFade("weapon");
		}
		
		if(globalParam != null) globalParam.playSwooshSound();
		
		// The integer Random.Range excludes 10, so indices 0 to 9 are drawn and all ten slots must
		// hold clips.
		if(globalParam != null && globalParam.effectFLG == 1) audio.PlayOneShot(attackSound[Random.Range(0, 10)]);
		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("zombie");
		int cnt = 0;
		foreach(GameObject object_enemy in enemies){
			chara_status enemy = (chara_status)object_enemy.GetComponent(typeof(chara_status));
			if(enemy != null){
				Vector3 distance = transform.position - enemy.transform.position;
				// Squared distances are compared, so enemies within punchRadius units, the radius
				// the gizmo draws, and inside a 45-degree half-angle take damage.
				if(distance.sqrMagnitude < punchRadius * punchRadius && CheckAngle( enemy.transform.position, Wangle )){
					enemy.SendMessage("ApplyDamage", HitPoints);
					// The UI is notified once per enemy hit, not once per punch.
					gameUI.SendMessage("useWeapon");
					if(cnt == 0){
						if(!enemy.dead && globalParam != null && globalParam.currentWeapon.id!=1) globalParam.playHitSound();
					}
					cnt++;
				}
				// The hit sound plays for the first enemy only, and the loop stops once numEnemy
				// enemies have been hit.
				if(cnt >= numEnemy) break;
			}
		}
		
        // For 0.8 s, inputFire and checkHit stay on, so mobile stick input is also ignored until
        // the coroutine ends.
        busy = true;
        checkHit = true;
		inputFire = true;
        yield return new WaitForSeconds(0.8f);
		inputFire = false;
		checkHit = false;
        busy = false;		
		attackingFLG = false;
    }
	
	//必殺技
	public IEnumerator specialAttack(){
		// Reads globalParam without a null check. Each zombie within sqrt(5), about 2.24 units,
		// takes 100 damage whatever the facing, with no numEnemy cap.
		busy = true;
        animation.CrossFade("weapon",0.2f);
		if(globalParam.effectFLG == 1) audio.PlayOneShot(specialAudio);
		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("zombie");
		foreach(GameObject object_enemy in enemies){
			chara_status enemy = (chara_status)object_enemy.GetComponent(typeof(chara_status));
			if(enemy == null){
				continue;
			}
			Vector3 distance = transform.position - enemy.transform.position;
			if(distance.sqrMagnitude < 5){
				enemy.SendMessage("ApplyDamage", 100f);
			}
		}
		// Character type 2 spawns trojanEffect; every other type spawns oiEffect.
		if(globalParam.characterType == 2) Instantiate (trojanEffect,transform.position,transform.rotation);
        else Instantiate (oiEffect,transform.position,transform.rotation);
		
		float startTime = Time.time;
		// Setting busy again each frame for 1.3 s stops a DidPunch or hurt reaction that ends
		// meanwhile from unlocking movement early.
		while(Time.time < startTime + 1.3f){
			busy = true;
			checkHit = false;
			yield return null;
		}
		inputFire = false;
		checkHit = false;
        busy = false;
	}
	
	//対象が設定した角度より内側にいればtrueを返す。
	public bool CheckAngle(Vector3 position, float ang)
	{
		//自分の正面方向
		Vector3 direction = transform.TransformDirection(Vector3.forward);
		//対象がどっち側にいるか
		Vector3 targetDistination = position - transform.position;
		//内積
		float angle = Vector3.Angle(direction, targetDistination);
		
		// Strictly less, so a target exactly at the limit angle is excluded.
		if(angle < ang) return true;
		return false;
	}
	
	//Debug.DrawLayerがうまく描画できなかったのでGizmosを代わりに使った
	public void OnDrawGizmosSelected() {
    	Gizmos.color = Color.white;
       	Gizmos.DrawWireSphere (transform.TransformPoint(punchPosition), punchRadius);
	}
	
	public IEnumerator setAction(string str){
		//dieはreactの上位アクション
		if(dieFLG) yield break;
		if(str == "die"){
			dieFLG = true;
			attackedFLG = true;
			busy = true;
			if(globalParam.effectFLG == 1) audio.PlayOneShot(dieSound[Random.Range(0, 5)]);
			animation.Play("die");
			// Disabling the component stops Update and FixedUpdate, but this coroutine keeps
			// running to reach failMission.
			enabled = false;
			// Needs an object tagged "BGM" with a BGMPlayer; its music is stopped and the object
			// destroyed.
			GameObject BGMPlay = GameObject.FindWithTag("BGM");
			BGMPlayer BGMPlayer = (BGMPlayer)BGMPlay.GetComponent(typeof(BGMPlayer));
			BGMPlayer.enabled = false;
			BGMPlay.audio.Stop();
			
			Destroy(BGMPlay);
			
			GameObject bloody;
			 bloody = (GameObject)Instantiate(blood, transform.position, transform.rotation);
			 // The blood effect is raised 0.8 units above the character's origin.
			 bloody.transform.position = bloody.transform.position + new Vector3(0,0.8f,0);
			
	    	yield return new WaitForSeconds(2f);
			gameUI.SendMessage ("failMission");
			
		}else if(str == "react"){
            if(globalParam.effectFLG == 1) audio.PlayOneShot(hurtSound[Random.Range(0, 10)]);
			animation.CrossFade(str);
			//一瞬だけ動きを止める
			float startTime = Time.time;
			// busy and attackedFLG are set again each frame for 0.6 s, then both cleared.
			while(Time.time < startTime + 0.6f){
				attackedFLG = true;
				busy = true;
				yield return null;
			}
			busy = false;
			attackedFLG = false;
		}
		
	}
	
	//向いている方向を返す
	public float FacePlayer(Vector3 targetLocation, float rotateSpeed) {
		Vector3 moveDirection = transform.InverseTransformPoint(targetLocation);
		// Atan2(x, z) of the local-space target gives a signed yaw, positive to the right: local
		// (1,0,1) gives 45.
		float wangle = Mathf.Atan2(moveDirection.x, moveDirection.z) * Mathf.Rad2Deg;
		
		
		float targetAngle = rotateSpeed * Time.deltaTime;
		// The turn per frame is capped at rotateSpeed * deltaTime, but the full remaining angle is
		// returned, not the part applied.
		float diff = Mathf.Clamp(wangle, -targetAngle, targetAngle);
		transform.Rotate(0, diff, 0);
		
		return wangle;
	}
	
	//プレーカータグでのオブジェクトの非表示
	public void setVisible(){
		// Hides every child renderer; nothing here enables them again.
		foreach (Renderer r in GetComponentsInChildren(typeof (Renderer)))
	          if (r) r.enabled = false;
	}
	
	public bool getAttackingFLG(){
		return attackingFLG;
	}
}
