using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
[RequireComponent (typeof(CharacterController))]
public class AnimationControl : MonoBehaviour {

    //==========================================
    public AudioClip[] attackSound = new AudioClip[10];//excited voice

    public AudioClip[] hurtSound = new AudioClip[10];//terror voice

    public AudioClip[] dieSound = new AudioClip[5];//death voice

    public AudioClip[] swooshSound = new AudioClip[5];//swoosh  

    public GameObject trojanEffect;//lightning effect

    public GameObject oiEffect;//red tornado effect

    private bool busy = false;

    private CharacterState _characterState;

    public CharacterController controller;

    //related of audio for speacil Attacks

    public AudioClip specialAudio;

    private bool movingBack = false;

    private bool isMoving = false;

    private float moveSpeed = 0.0f;

    public float walkMaxAnimationSpeed = 0.75f;

    public float runMaxAnimationSpeed = 1.0f;

    private Vector3 moveDirection = Vector3.zero;

    private float verticalSpeed = 0.0f;

    public float speedSmoothing = 10.0f;

    public float rotateSpeed = 500.0f;

    float walkSpeed = 2.0f;

    float runSpeed = 2.6f;

    private float CharaHitPoint = 0.0f;//add hitpoint to the weapons

    private int numEnemy = 1;//the number of the hit enemy at once

    private bool attackedFLG = false;//if the player is attacked, player can't attack 

    public bool attackingFLG = false;//whether Hero is attacking

    public GameObject blood;//the blood effect

    public float punchSpeed = 0.5f; //the time of hit the enemy, if the time is longer, the speed of attack becomes slower

    public float punchHitTime = 0.1f;	//使用時の当たり判定時間、販売バージョンでは0.1f

    public float punchTime = 1.1f;	//使用時の時間

    public Vector3 punchPosition = new Vector3(0, 0.8f, 0.4f);//attack distance

    public float punchRadius = 0.6f;//distance

    public int HitPoints = 10; //damage applied to the enemy

    public bool checkHit=false; //whether the character is attacking enemies

    public GameManager globalParam;//control what enemy and weapon is picked up

    public GameObject mountWeapon;//place where has weapon on character

    public GameObject currentWeapon;//take the weapon which is chosen on the character
    //==========================================

    [HideInInspector]
    public Vector3 inputMove = Vector3.zero;//move

    [HideInInspector]
    public float inputRun = 0;//run

    [HideInInspector]
    public bool inputFire = false;//attack

    public bool isMobile = false;//control on mobile

    //==========================================


    public GameObject gameUI;//control the fail, success, mission

    public GameObject closest;//check the closest enemy

    bool dieFLG=false;//check the event for character die

    bool fightPressed=false;//a Fight press seen in Update, kept for the next physics step

    public virtual void Start()//Hero design
    {
        gameUI = GameObject.FindWithTag("GameUI");
        moveDirection = transform.TransformDirection(Vector3.forward);
        animation.wrapMode = WrapMode.Loop;

        // Attack and reaction clips are set apart from the global Loop mode so they play once and
        // stop.
        animation["punch"].wrapMode = WrapMode.Once;
        animation["punch1"].wrapMode = WrapMode.Once;

        animation["weapon"].wrapMode = WrapMode.Once;//weapon
        animation["kick"].wrapMode=WrapMode.Once;
        animation["die"].wrapMode=WrapMode.Once;
        animation["react"].wrapMode=WrapMode.Once;
        animation["kick"].speed = 2.5f;
        animation["weapon"].speed = 2f;
        animation.Stop();
        setCurrentStatus();
    }

    public virtual void setCurrentStatus()// choose weapon and character style
    {
            // Without a GameManager the defaults above stay and no weapon is mounted.
            globalParam = (GameManager)FindObjectOfType(typeof(GameManager));
    
            if (globalParam != null)//if user select character to play
            {
                Hashtable characterParam = globalParam.getCharacter();//the global character variable
                runSpeed = Convert.ToSingle(characterParam["speed"]);//charcter speed
                CharaHitPoint = Convert.ToSingle(characterParam["hit"]);//hit point
                numEnemy = Convert.ToInt32(characterParam["numEnemy"]);//if 1, one enemy at onec, if 2, two enemies at once
                updateWeapon();//change point according to the playing character
            }
    }

    public virtual void updateWeapon(){//change which weapon is taken

        WeaponInfo weapon=globalParam.getWeaponInfo();//get the current weapon class

        // Id 1 means bare hands, so no weapon model is mounted and any previous one is destroyed.
        if (globalParam.currentWeapon.id != 1)//the last weapon must be 1 because the 1 is hand which is default
        {
            if (currentWeapon != null)//the first loaded weapon
            {
                Destroy(currentWeapon);
                currentWeapon = null;
            }
            
            currentWeapon = Instantiate(weapon.targetObject, mountWeapon.transform.position, mountWeapon.transform.rotation) as GameObject;//take the weapon
            currentWeapon.transform.parent = mountWeapon.transform;
            // Position is set again after parenting so the weapon sits exactly on the mount point.
            currentWeapon.transform.position = mountWeapon.transform.position;//use the weapon
        }
        else if (currentWeapon !=null)
        {
            Destroy(currentWeapon); currentWeapon = null;
        }
        // Damage is weapon strength plus the character's bonus, cut to an int.
        HitPoints = (int)(weapon.strength + CharaHitPoint);//the strength of the weapon and character's initial hitpoint
        punchRadius = weapon.distanceRadius;// increases attact range
    }

    public virtual void UpdateSmoothedMovementDirection()//character movement
    {
        //transform variable, the direct of rotate
        Transform cameraTransform = Camera.main.transform;

        Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
        forward.y = 0;
        forward = forward.normalized;
        // Right is forward turned 90 degrees clockwise about the up axis, e.g. forward (0,0,1)
        // gives right (1,0,0).
        Vector3 right = new Vector3(forward.z, 0, -forward.x);

        //control attack
        float v = Input.GetAxisRaw("Vertical");
        float h = Input.GetAxisRaw("Horizontal");
        // The Fight button is ignored while the weapon animation still plays, so holding or
        // mashing it can't restart a swing.
        checkHit = fightPressed&&!animation.IsPlaying("weapon");
        fightPressed = false;

        if (isMobile)//control by button in mobile device - android
        {
            checkHit = inputFire;
            if (!checkHit)
            {
                v = inputMove.z;
                h = inputMove.x;
            }
        }

        // While busy, checkHit is forced true so the movement branch below is skipped and
        // moveSpeed keeps its last value.
        if (busy) 
            checkHit = true;

        // If the camera looks straight up or down the flattened forward is zero; fall back to
        // world axes so input still moves the hero.
        if (forward == Vector3.zero && right == Vector3.zero)
        {
            forward = new Vector3(0, 0, 1);
            right = new Vector3(1, 0, 0);
        }

        if (v < -0.2f)
            movingBack = true;
        else
            movingBack = false;

        bool wasMoving = isMoving;
        isMoving = Mathf.Abs(h) > 0.1f || Mathf.Abs(v) > 0.1f;

		
		// Calculate the tar et direction based on user input

        Vector3 targetDirection = h * right + v * forward;//rotate all direction of entire screen
		
        //if the player press attack, character attack enemy.
        if (checkHit)
        {
            if (!busy)
            {
                StartCoroutine(DidPunch());
                v = 0;
                h = 0;
            }
        }
        else
        {

            if (targetDirection != Vector3.zero)
            {

                // Below 90% of walk speed the hero snaps to the input direction; faster than that
                // it turns at most rotateSpeed degrees per second.
                if (moveSpeed < walkSpeed * 0.9f)
                {
                    moveDirection = targetDirection.normalized;
                }
                else {
                    moveDirection = Vector3.RotateTowards(moveDirection, targetDirection, rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 1000);
                    moveDirection = moveDirection.normalized;
                }
            }

            float curSmooth = speedSmoothing * Time.deltaTime;
            // Input length is capped at 1, so diagonal keys (length squared 2) don't give extra
            // speed; speed then scales to runSpeed.
            float targetSpeed = Mathf.Min(targetDirection.sqrMagnitude, 1.0f);

            targetSpeed *= runSpeed;
            _characterState = CharacterState.Running;

			
            // With speedSmoothing 10 and a 0.02 s step, moveSpeed covers 20% of the remaining gap
            // each step.
            moveSpeed = Mathf.Lerp(moveSpeed, targetSpeed, curSmooth);

        }
    }
	
    public virtual void Update()//a button-down lasts one rendered frame, which may have no physics step
    {
        if (Input.GetButtonDown("Fight"))
            fightPressed = true;
    }

	public virtual void FixedUpdate()//assert movement

    {
        UpdateSmoothedMovementDirection();
        if (!this.busy)
        {
            Vector3 movement = moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0);
            movement *= Time.deltaTime;
            controller.Move(movement);

            // Idle is chosen from the controller's actual velocity, so walking into a wall also
            // shows idle.
            if (controller.velocity.magnitude < 0.1f)
                animation.CrossFade("idle");
            else
            {
                if (_characterState == CharacterState.Running)
                {
                    string animationName = "run";
                    // Weapon ids of 5 and above use the armed run animation.
                    if (globalParam != null && globalParam.currentWeapon.id >= 5)
                        animationName = "run_weapon";

                    animation.CrossFade(animationName);
                    // Animation speed follows the real velocity but never exceeds
                    // runMaxAnimationSpeed.
                    animation[animationName].speed = Mathf.Clamp(controller.velocity.magnitude, 0.0f, runMaxAnimationSpeed);

                }
            }
        }
        //check the weapon position while attacking, so Hero always looking at the enemy while attacking
        if (!attackingFLG) 
            transform.rotation = Quaternion.LookRotation(moveDirection);
    }

    public virtual IEnumerator DidPunch()//player attack animation
    {
        attackingFLG = true;
        // If already busy the coroutine exits with attackingFLG left true; it is only cleared when
        // a later punch runs to the end.
        if (this.busy) yield break;
    
        this.busy = true;
        // While the hero is being hurt the coroutine stops here with busy and attackingFLG both
        // left true, so movement stays frozen until something else clears busy, as the end of the
        // react branch does.
        if (attackedFLG) yield break;

        float Wangle = 45.0f;
        
        

        // Range(0,3) makes the kick about one pick in six (values under 0.5) and the weapon swing
        // the rest.
        float ran = UnityEngine.Random.Range(0.0f,3.0f);
        string str_an="kick";
        if (ran < 0.5f)
            animation.CrossFade("kick");
        else
        {
            str_an = "weapon";
            animation.CrossFade("weapon");
        }

            if (globalParam != null)
                globalParam.playSwooshSound();
            if (globalParam != null && globalParam.effectFLG == 1)
            {
               Debug.Log("SHOW VOICE");
                // Random.Range with int arguments excludes the upper bound, so indices 0..9 are
                // drawn and all ten attackSound slots must be filled.
                audio.PlayOneShot(attackSound[UnityEngine.Random.Range(0, 10)]);
           
            }
         FindClosestEnemy();
         if (closest != null)
         {
             // Assumes every object tagged "zombie" carries chara_status; FindClosestEnemy already
             // reads it without a null check.
             chara_status enemy = (chara_status)closest.GetComponent(typeof(chara_status));
             moveDirection = closest.transform.position - transform.position;
             moveDirection = moveDirection.normalized;
             transform.rotation = Quaternion.LookRotation(moveDirection);

             // Damage goes to one enemy only, the closest one in range; numEnemy is read in
             // setCurrentStatus but not used here.
             enemy.SendMessage("ApplyDamage", HitPoints);//apply damge to the enemy
             gameUI.SendMessage("useWeapon");//use weapon

             if (!enemy.dead&&globalParam != null&&globalParam.currentWeapon.id != 1)
                 globalParam.playHitSound();//sound hitting enemy
             }

			
            this.busy = true;
         
            this.checkHit = true;
            this.inputFire = true;
		
            //停止してから
            yield return new WaitForSeconds(0.8f);
            this.inputFire = false;
            this.checkHit = false;
            this.busy = false;
            attackingFLG = false;

        }
    public virtual GameObject FindClosestEnemy()//find the closest enemy 
    {
        GameObject[] gos;

        gos = GameObject.FindGameObjectsWithTag("zombie");
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        
        closest = null;
        
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            chara_status status = (chara_status)go.GetComponent(typeof(chara_status));
            // Squared distances are compared, so an enemy must be within punchRadius units, the
            // radius the gizmo draws. Enemies with no health left are skipped.
            if (curDistance < distance && diff.sqrMagnitude < punchRadius * punchRadius&& status.health>0)
            {
                closest = go;
                distance = curDistance;
            }
        }
        return closest;//get the distance from player to the enemy character
    }

    //special attack which applys 100 damage at a time 
    public virtual IEnumerator specialAttack()//character's special attack
    {
            busy = true;	//動作フラグ
            animation.CrossFade("weapon", 0.2f);

            if (globalParam.effectFLG == 1)
                audio.PlayOneShot(specialAudio);

            GameObject[] enemies = GameObject.FindGameObjectsWithTag("zombie");

            foreach (GameObject enemy_ in enemies)
            {
                chara_status enemy = (chara_status)enemy_.GetComponent(typeof(chara_status));//get all enemy within 5, then apply 100 damage
                if (enemy == null)
                {
                    continue;
                }

                Vector3 distance = transform.position - enemy.transform.position;//caculate the distance between enemy and player

                // Squared distance below 5 means within about 2.24 units. Enemies without
                // chara_status are skipped.
                if (distance.sqrMagnitude < 5.0f)
                {
                    enemy.SendMessage("ApplyDamage", 100.0f);
                }
            }
            //attack effect
            if (globalParam.characterType == 2)
                Instantiate(trojanEffect, transform.position, transform.rotation);
            else Instantiate(oiEffect, transform.position, transform.rotation);
            

            float startTime = Time.time;
            // busy and checkHit are reasserted every frame for 1.3 seconds so nothing else can
            // unblock the hero during the special.
            while (Time.time < startTime + 1.3f)
            {
                busy = true;
                checkHit = false;
                yield return null;
            }

            inputFire = false;
            checkHit = false;

            busy = false;


    }

    //check the enemy is in the angle
    public virtual bool CheckAngle(Vector3 position, float ang)
    {
        Vector3 A, B;
        float angle;
        A = transform.TransformDirection(Vector3.forward);
        B = position - transform.position;

        // Vector3.Angle is unsigned, so ang is a half-angle on either side of forward.
        angle = Vector3.Angle(A, B);
        if (angle < ang)
            return true;
        else
            return false;
    }

    public virtual void OnDrawGizmosSelected()//for test in editro - position to show
    {
        // Draw a white wire sphere at the punch position
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(transform.TransformPoint(punchPosition), punchRadius);
    }

    public virtual IEnumerator setAction(string str)//character's voice for initiative of attacking
    {

        // Once dead every later action is ignored, so death can't be replayed or interrupted by a
        // hurt reaction.
        if (dieFLG) yield break;
        if (str == "die")//die
        {
            dieFLG = true;
            attackedFLG = true;
            busy = true;
            if (globalParam.effectFLG == 1)
                audio.PlayOneShot(dieSound[UnityEngine.Random.Range(0, 5)]);
            animation.Play("die");
            // Disabling the component stops FixedUpdate; the coroutine itself keeps running so
            // failMission still fires after the wait.
            enabled = false;
            GameObject bgm = GameObject.FindWithTag("BGM");
            // Assumes an object tagged BGM with a BGMPlayer exists when the hero dies.
            BGMPlayer bgmPlayer = (BGMPlayer)bgm.GetComponent(typeof(BGMPlayer));
            bgmPlayer.enabled = false;
            bgm.audio.Stop();
            Destroy(bgm);
            GameObject bloo = (GameObject)Instantiate(blood, transform.position, transform.rotation);
            bloo.transform.position = bloo.transform.position + new Vector3(0, 0.8f, 0);
            yield return new WaitForSeconds(2.0f);
            gameUI.SendMessage("failMission");

        }
        else if (str == "react")//sound while attack something
        {
            if (globalParam.effectFLG == 1)
                audio.PlayOneShot(hurtSound[UnityEngine.Random.Range(0, 10)]);
            animation.CrossFade(str);
            float startTime = Time.time;
            // For 0.6 seconds the hero can neither move nor attack; the flags are set every frame
            // so a finished punch can't clear them early.
            while (Time.time < startTime + 0.6f)//0.6 seconds for attack something
            {
                attackedFLG = true; //can't attack while the enemy is attacking
                busy = true;
                yield return null;
            }
            busy = false;
            attackedFLG = false;
        }
    }

    public virtual float FacePlayer(Vector3 targetLocation, float rotateSpeed)//rotate Speed
    {
        Vector3 relative = transform.InverseTransformPoint(targetLocation);//decide rotate direction
        // Atan2 of local x and z gives the signed yaw to the target, positive to the right, e.g. a
        // target at local (1,0,1) gives 45.
        float angle = Mathf.Atan2(relative.x, relative.z) * Mathf.Rad2Deg;

        float maxDegrees = rotateSpeed * Time.deltaTime;
        // Turning is capped at rotateSpeed degrees per second, while the full angle is returned.
        float rotAmt = Mathf.Clamp(angle, -maxDegrees, maxDegrees);

        transform.Rotate(0, rotAmt, 0);

        return angle;
    }

    public virtual void setVisible()//hide all renderers of the character
    {
        foreach (Component renderer_ in GetComponentsInChildren(typeof(Renderer)))
        {
            Renderer renderer=(Renderer)renderer_;
            if (renderer)
                renderer.enabled = false;

        }

    }
    public virtual bool getAttackingFLG()
    {
        return attackingFLG;
    }
}
