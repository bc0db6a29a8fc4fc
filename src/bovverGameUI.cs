/*
 * Builds the in-game HUD on the pumpkin stage of the sub camera's overlay, wires its buttons, and
 * turns gameplay events into GameManager changes and HUD redraws. Those events are damage,
 * healing, kills, weapon wear, guests lost or rescued, and item pickups. setAlive is the pause
 * switch: false hides the joystick and fire button and sets timeScale to 0, and true restores
 * them. Dialogs receive an AliveCallback so they can resume play through setAlive. Both the win
 * and loss paths pass through showGoal or failMission, which pause and open a result screen. Start
 * must run first, because it fills globalParam, screen and the HUD clip fields that every other
 * method reads.
 */
using System;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;
using pumpkin.tweener;
using Boo.Lang.Runtime;
using pumpkin.text;

[Serializable]
public class bovverGameUI : UnityEngine.MonoBehaviour
{
/// <summary>
/// Passed to the radar's init when radarFLG is set.
/// </summary>
public bool isCollect=false;
public GameManager globalParam;
public UnityEngine.Camera subCamera;
public UnityEngine.GameObject mainCharacter;
/// <summary>
/// Read only in Start, so it must be set before Start runs; true adds the countdown timer.
/// </summary>
public bool timerFLG=false;
public bool radarFLG=false;
public UnityEngine.Camera currentCamera;
public UnityEngine.Camera heliCamera;
public UnityEngine.GameObject heli;
/// <summary>
/// Guests still alive. GuestCheck lowers it, and the level ends when it is no more than
/// RescuedCount.
/// </summary>
public int GuestCount=0;
public int RescuedCount=0;
/// <summary>
/// Floor for GuestCount: dropping below it fails the mission.
/// </summary>
public int miniGuest=0;
public MovieClip GuestMC;
public TextField GuestTxt;
public UnityEngine.GameObject goalObject;
public pumpkin.display.Stage stage;
public pumpkin.display.Sprite screen;
public MovieClip game_ui;
public MovieClip timer_ui;
public TextField timer_txt;
/// <summary>
/// Countdown length in seconds, counted from starttime once setUPTimer has finished its delay.
/// </summary>
public float timer=120;
public float starttime;
public MovieClip special_ui;
public TextField special_txt;
public MovieClip noticeMC;
public float mapScale;
public MovieClip smallBarMC;
public MovieClip HealthClip;
public MovieClip characterMC;
public MovieClip barMC;
public TextField zombie_txt;
public bovverRadar radarMC;
public MovieClip pauseMC;
public MovieClip itemMC;
public MovieClip titleMC;
private bovverItem itemRef;
private bovverPause pauseRef;
private ItemFoundDialog confirmRef;
private MovieClip confirmMC;
/// <summary>
/// Item number offered by the open ItemFoundDialog; callItem adds it if accepted.
/// </summary>
private int wpIndex;
private UnityEngine.GameObject itemObj;
/// <summary>
/// Time.time at Start; the result screens show the time elapsed since then.
/// </summary>
private float startTimer=0;
public VCAnalogJoystickBase Joys;
public VCButtonBase btn;
/// <summary>
/// Set while the full-inventory notice is open, so closing it also turns the pickup down.
/// </summary>
private bool overWpFLG=false;
public UnityEngine.AudioSource bgmAudio;
public UnityEngine.AudioSource effectAudio;

	/// <summary>
	/// Lets dialogs built elsewhere call setAlive through Boo's ICallable interface; args[0] is
	/// passed unconverted and setAlive coerces it with ToBool.
	/// </summary>
	private sealed class AliveCallback : Boo.Lang.ICallable {
		private readonly bovverGameUI owner;

		public AliveCallback(bovverGameUI owner){
			this.owner=owner;
		}

		public object Call(object[] args){
			owner.setAlive(args[0]);
			return null;
		}
	}

public virtual void  Start (){
		mainCharacter=UnityEngine.GameObject.FindWithTag("player");
		globalParam=(GameManager)(UnityEngine.Object.FindObjectOfType(typeof(GameManager)));
		MovieClipOverlayCameraBehaviour my=(MovieClipOverlayCameraBehaviour)subCamera.GetComponent("MovieClipOverlayCameraBehaviour");
		stage=my.stage;
		screen=new pumpkin.display.Sprite();
		stage.addChild(screen);
		screen.scaleX=globalParam.screenRate;
		screen.scaleY=globalParam.screenRate;
		
		// Offset the fire button from the right edge of a 960x640 layout scaled to screen height.
		// Example: a 1136x640 screen with screenRate 1 gives app_h 1 and app_w2 (1136-960)/2 = 88,
		// so btn_x = 730-108 = 622.
		float offset_jx=730*globalParam.screenRate;
		float app_h=UnityEngine.Screen.height*1.0f/640;
		float app_w2=(UnityEngine.Screen.width*1.0f-960*app_h)/2;

		float btn_x=offset_jx-(app_w2+20);
		UnityEngine.Vector3 btnPos = btn.transform.localPosition;
        btnPos.x = btn_x;
        btn.transform.localPosition = btnPos;

        int btn_y=20;
        btnPos = btn.transform.localPosition;
        btnPos.y = btn_y;
        btn.transform.localPosition = btnPos;

        UnityEngine.Vector3 scale;

        // Each axis of the button's scale is set to screenRate in turn.
        float app_scale=globalParam.screenRate;
        scale = btn.transform.localScale;
        scale.x = app_scale;
        btn.transform.localScale = scale;

        app_scale=globalParam.screenRate;
        scale = btn.transform.localScale;
        scale.y = app_scale;
        btn.transform.localScale = scale;
        
        app_scale=globalParam.screenRate;
        scale = btn.transform.localScale;
        scale.z = app_scale;
        btn.transform.localScale = scale;
     	
		/////////////////////////////////////////Game UI//////////////////////////////////////////
		game_ui=new pumpkin.display.MovieClip((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:gameMC", typeof(string))))));
		screen.addChild(game_ui);
		HealthClip=game_ui.getChildByName<pumpkin.display.MovieClip>("hpMC");
		characterMC=game_ui.getChildByName<pumpkin.display.MovieClip>("characterMC");
		barMC=HealthClip.getChildByName<pumpkin.display.MovieClip>("barMC");
		zombie_txt=game_ui.getChildByName<pumpkin.text.TextField>("txt");
		itemMC=game_ui.getChildByName<pumpkin.display.MovieClip>("itemMC");
		pauseMC=game_ui.getChildByName<pumpkin.display.MovieClip>("pauseMC");
		smallBarMC=game_ui.getChildByName<pumpkin.display.MovieClip>("smallMC");
		noticeMC=game_ui.getChildByName<pumpkin.display.MovieClip>("noticeMC");
		// The notice starts at zero scale; checkFirstTime pops it open on a first play.
		noticeMC.scaleX=0;
		noticeMC.scaleY=0;

		// The clip rect hides the part of barMC that setHP slides out to the left.
		HealthClip.clipRect=new UnityEngine.Rect(0,0,123,20);
		HealthClip.hasClipRect=true;
		
		characterMC.gotoAndStop(globalParam.characterType);
		barMC.stop();
		setKilledTotal();
		setHP();
		updateWeapon();
		itemMC.gotoAndStop(globalParam.currentWeapon.id);


		setBTN(itemMC,true);
		setBTN(pauseMC,true);

		// Taken after the HUD is built; FormatTime later turns the difference into mm:ss.
		startTimer=UnityEngine.Time.time;

		if (globalParam.specialNum>0)
			setUPSpecial();

		if (timerFLG)
			StartCoroutine(setUPTimer());

		if (radarFLG){
			radarMC=new bovverRadar((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:radarMC", typeof(string))))));
			screen.addChild(radarMC.getContainer());
			radarMC.init(mainCharacter,globalParam,isCollect);
			radarMC.mapScale=mapScale;
		}
		
		// GuestMC and GuestTxt exist only when the level starts with guests.
		if (GuestCount>0)
			addGuest();

		// The intro dialog indexes stageTarget with num-1, so sceneNum counts from 1.
		firstPage(globalParam.sceneNum);
		StartCoroutine(checkFirstTime());
	}//start

	/// <summary>
	/// Only on a first play at level 1: shows the notice 6 s in and hides it 5 s later.
	/// WaitForSeconds uses scaled time, so any time spent paused is not counted.
	/// </summary>
	public virtual System.Collections.IEnumerator checkFirstTime (){
		if (globalParam.firstTime && globalParam.GameLevel==1){
			yield return new UnityEngine.WaitForSeconds(6);
			Tweener.addTween(noticeMC,new Boo.Lang.Hash{{"time",0.5f},{"scaleX",1},{"scaleY",1},{"transition","easeOutBack"}});
			yield return new UnityEngine.WaitForSeconds(5);
			Tweener.addTween(noticeMC,new Boo.Lang.Hash{{"time",0.5f},{"scaleX",0},{"scaleY",0},{"transition","easeInBack"}});
		}
		yield break;
	}

	public virtual void  addGuest (){
		GuestMC=new pumpkin.display.MovieClip((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:GuestMC", typeof(string))))));
		screen.addChild(GuestMC);
		GuestTxt=GuestMC.getChildByName<pumpkin.text.TextField>("txt");
		GuestTxt.text=GuestCount.ToString();
		GuestMC.x=52;
		GuestMC.y=143;
	}

	/// <summary>
	/// The first special builds the widget, and later ones only refresh its count. setBasicData
	/// runs in both cases.
	/// </summary>
	public virtual void  addSpecial (){
		if (globalParam.specialNum==0){
			globalParam.specialNum++;
			setUPSpecial();
		}
		else{
			globalParam.specialNum++;
			updateSpecial();
		}
		globalParam.setBasicData();
	}

	public virtual void  setUPSpecial (){
		special_ui=new pumpkin.display.MovieClip((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:specialMC", typeof(string))))));
		screen.addChild(special_ui);
		special_ui.x=900;
		special_ui.y=360;
		special_txt = special_ui.getChildByName<pumpkin.text.TextField>("txt");
		special_ui.name="specialMC";

		setBTN(special_ui,true);
		updateSpecial();
	}

	/// <summary>
	/// At zero the widget is removed and its fields nulled, so the next addSpecial rebuilds it
	/// through setUPSpecial. The logo shows frame 1 for characterType 2 and frame 2 otherwise.
	/// </summary>
	public virtual void  updateSpecial (){
		if (globalParam.specialNum==0){
			screen.removeChild(special_ui);
			special_ui=null;
			special_txt=null;
		}
		else{
			MovieClip tempMC=special_ui.getChildByName<pumpkin.display.MovieClip>("logoMC");
			if (globalParam.characterType==2)
				tempMC.gotoAndStop(1);
			else
				tempMC.gotoAndStop(2);

			special_txt.text=globalParam.specialNum.ToString();
		}
	}

	/// <summary>
	/// Shows the full time first, then waits 2 s by polling Time.time, then starts the per-frame
	/// countdown. Time.time is scaled, so the wait stalls while the game is paused.
	/// </summary>
	public virtual System.Collections.IEnumerator setUPTimer (){
		timer_ui=new pumpkin.display.MovieClip((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:timeMC", typeof(string))))));
		screen.addChild(timer_ui);
		timer_ui.x=495;
		timer_ui.y=57;
		timer_txt= timer_ui.getChildByName<pumpkin.text.TextField>("timeTxt");
		timer_txt.text=timer.ToString();

		float t= UnityEngine.Time.time;
		while (UnityEngine.Time.time<t+2)
			yield return null;
		starttime=UnityEngine.Time.time;
		timer_ui.addEventListener(pumpkin.events.CEvent.ENTER_FRAME,_onEnterFrame);
		yield break;
	}



	/// <summary>
	/// Displays the remaining time rounded up. Example: with timer 120, an elapsed time of 119.2
	/// shows 1, and 120 shows 0. At 0 the listener is removed so showGoal starts only once.
	/// </summary>
	public virtual void  _onEnterFrame (pumpkin.events.CEvent e){
		float elapsed=UnityEngine.Time.time-starttime;
		float newtimer=timer-elapsed;
		int disTime=UnityEngine.Mathf.CeilToInt(newtimer);
		timer_txt.text=disTime.ToString();
		if (disTime<=0){
			timer_txt.text="0";
			timer_ui.removeEventListener(pumpkin.events.CEvent.ENTER_FRAME,_onEnterFrame);
			StartCoroutine(showGoal());
		}
			
	}

	/// <summary>
	/// One guest was lost, and the survivor warning appears at exactly one left. Example:
	/// GuestCount 3, RescuedCount 2 and miniGuest 1 give 2 after the loss; since 2 ≤ 2, the level
	/// ends as won.
	/// </summary>
	public virtual void  GuestCheck (){
		GuestCount--;
		if (GuestCount==1)
			animationTitle("You only have one survivor left");

		if (GuestCount<miniGuest)
			StartCoroutine(failMission());
		else{
			GuestTxt.text=GuestCount.ToString();
			if (GuestCount<=RescuedCount){
				if (globalParam.sceneNum==7)
					StartCoroutine(moveSevenScene());
				else
					StartCoroutine(showGoal());
			}
		}
	}

	/// <summary>
	/// A rescue can also finish the level once every remaining guest is rescued; scene 7 plays the
	/// helicopter ending first.
	/// </summary>
	public virtual void  GuestComp (){
		RescuedCount++;
		if (GuestCount<=RescuedCount){
			if (globalParam.sceneNum==7)
				StartCoroutine(moveSevenScene());
			else
				StartCoroutine(showGoal());
		}
	}

	/// <summary>
	/// Scene 7 ending: switches to the heli camera, deactivates every zombie-tagged object and the
	/// player's AnimationControl, then hides the controls.
	/// </summary>
	public virtual System.Collections.IEnumerator moveSevenScene (){
		currentCamera.enabled=false;
		heliCamera.enabled=true;
		heliCamera.gameObject.active=true;

		UnityEngine.GameObject[] enemies = UnityEngine.GameObject.FindGameObjectsWithTag("zombie");

		foreach (UnityEngine.GameObject currentEnemy in enemies){
			currentEnemy.active=false;
		}

		AnimationControl amnCntrl=(AnimationControl)(UnityEngine.Component)mainCharacter.GetComponent(typeof(AnimationControl));
		amnCntrl.enabled=false;

		yield return new UnityEngine.WaitForSeconds(0.1f);

		Joys.gameObject.active=false;
		btn.gameObject.active=false;

		animationTitle("You have saved "+GuestCount.ToString()+" people");
		float pos=heli.transform.position.y;

		// The lift starts after 1.5 s and lasts 3 s, so the 4.5 s wait below lets it finish before
		// the result screen.
		iTween.MoveTo(heli, new Boo.Lang.Hash{{"delay",1.5f},{"y",(pos+2.5f)},{"time",3f},{"transition","easeInExpo"}});

		yield return new UnityEngine.WaitForSeconds(4.5f);

		StartCoroutine(showGoal());

		yield break;

	}

	public virtual void  firstPage (int num){
		bovverInit mcRef=new bovverInit((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:mssnMC", typeof(string))))));
		screen.addChild(mcRef.getContainer());
		mcRef.init("STAGE."+num.ToString(),"MISSION",GameManager.stageTarget[num-1], new AliveCallback(this));
	}

	/// <summary>
	/// A dead player is sent to failMission instead. Otherwise the score is added and play runs 0.1
	/// s more before setAlive(false) freezes time.
	/// </summary>
	public virtual System.Collections.IEnumerator showGoal (){
		if (globalParam.health<=0){
			StartCoroutine(failMission());
			yield break;
		}

		globalParam.addScore();

		float startTime=UnityEngine.Time.time;
		while (UnityEngine.Time.time<startTime+0.1f)
			yield return null;


		setAlive(false);
		
		// A level is unlocked only when the highest unlocked scene is cleared, and GameLevel is
		// capped at 9.
		if (globalParam.GameLevel==globalParam.sceneNum){
			globalParam.GameLevel=globalParam.GameLevel+1;

			if (globalParam.GameLevel>9)
				globalParam.GameLevel=9;
		}

		bovverComplete comMC=new bovverComplete((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:completeMC", typeof(string))))));
		screen.addChild(comMC.getContainer());
		comMC.init(globalParam.ZombieScore.ToString(),FormatTime(UnityEngine.Time.time-startTimer),globalParam);
	}

	/// <summary>
	/// Same sequence as showGoal without the health check or unlock; the fail screen shows the
	/// score and elapsed time.
	/// </summary>
	public virtual System.Collections.IEnumerator failMission (){
		float startTime=UnityEngine.Time.time;
		while (UnityEngine.Time.time<startTime+0.1f)
			yield return null;

		globalParam.addScore();
		setAlive(false);
		bovverFail comMC=new bovverFail((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:failMC", typeof(string))))));
		screen.addChild(comMC.getContainer());
		comMC.init(globalParam.ZombieScore.ToString(),FormatTime(UnityEngine.Time.time-startTimer),globalParam);
	}

	/// <summary>
	/// Every HUD button gets the same three handlers, so onPlayClick picks the action from the
	/// clip's name.
	/// </summary>
	public virtual void  setBTN (pumpkin.display.MovieClip btn,bool flag){
		if (flag){
			btn.buttonMode=true;
			btn.addEventListener(pumpkin.events.MouseEvent.CLICK,onPlayClick);
			btn.addEventListener(pumpkin.events.MouseEvent.MOUSE_ENTER,onButtonMouseEnter);
			btn.addEventListener(pumpkin.events.MouseEvent.MOUSE_LEAVE,onButtonMouseLeave);
		} else{
			btn.buttonMode=false;
			btn.removeEventListener(pumpkin.events.MouseEvent.CLICK,onPlayClick);
			btn.removeEventListener(pumpkin.events.MouseEvent.MOUSE_ENTER,onButtonMouseEnter);
			btn.removeEventListener(pumpkin.events.MouseEvent.MOUSE_LEAVE,onButtonMouseLeave);
		}
	}

	/// <summary>
	/// Grows the hovered button to 1.3x, except itemMC. Old tweens are removed first so enter and
	/// leave animations do not stack.
	/// </summary>
	public virtual void  onButtonMouseEnter (pumpkin.events.CEvent e){
		pumpkin.display.MovieClip targetMC=e.currentTarget as pumpkin.display.MovieClip;
		if (targetMC.name!="itemMC"){
			Tweener.removeTweens(targetMC);
			Tweener.addTween(targetMC,new Boo.Lang.Hash{{"time",0.3f},{"scaleX",1.3f},{"scaleY",1.3f},{"transition","easeOutBack"}});
		}
	}

	public virtual void  onButtonMouseLeave (pumpkin.events.CEvent e){
		pumpkin.display.MovieClip targetMC=e.currentTarget as pumpkin.display.MovieClip;
		if (targetMC.name!="itemMC"){
			Tweener.removeTweens(targetMC);
			Tweener.addTween(targetMC,new Boo.Lang.Hash{{"time",0.2f},{"scaleX",1},{"scaleY",1},{"transition","easeInBack"}});
		}
	}

	/// <summary>
	/// Pause and item both freeze play before opening their dialogs. cancelMC belongs to
	/// showAlert's notice: it closes it, resumes, and turns down the pending pickup if overWpFLG is
	/// set.
	/// </summary>
	public virtual void  onPlayClick (pumpkin.events.CEvent e){
		pumpkin.display.MovieClip targetMC=e.currentTarget as pumpkin.display.MovieClip;
		if (targetMC.name=="pauseMC"){
			setAlive(false);
			pauseContents();
		}
		else if (targetMC.name=="itemMC"){
			setAlive(false);
			itemContents();
		}
		else if (targetMC.name=="cancelMC"){
			screen.removeChild(confirmMC);
			confirmMC=null;
			setAlive(true);
			if (overWpFLG){
				overWpFLG=false;
				callItem(false);
			}
		}
		else if (targetMC.name=="specialMC"){
			mainCharacter.SendMessage("specialAttack");
			globalParam.specialNum--;
			updateSpecial();
			globalParam.setBasicData();
		}
	}

	/// <summary>
	/// The dialog gets both audio sources and resumes play through the callback.
	/// </summary>
	public virtual void  pauseContents (){
		pauseRef=new bovverPause((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:pauseUI", typeof(string))))));	
		screen.addChild(pauseRef.getContainer());
		pauseRef.init(new AliveCallback(this),globalParam,bgmAudio,effectAudio);
	}


	public virtual void  itemContents (){
		itemRef=new bovverItem((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:itemMC", typeof(string))))));	
		screen.addChild(itemRef.getContainer());
		itemRef.init(mainCharacter,globalParam,false,new AliveCallback(this));
	}

	public virtual void  animationTitle (object str){
		// Only one title exists at a time. A new one replaces the one still showing, whose
		// pending tweens are dropped so its fade-out can't remove the new one.
		if (!RuntimeServices.EqualityOperator(titleMC,null)){
			Tweener.removeTweens(titleMC);
			screen.removeChild(titleMC);
			titleMC=null;
		}
		titleMC=new pumpkin.display.MovieClip((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:txtMC", typeof(string))))));
		screen.addChild(titleMC);
		titleMC.x=480;
		titleMC.y=310;
		pumpkin.text.TextField tf = titleMC.getChildByName<pumpkin.text.TextField>("txt");
                tf.text = (string)(RuntimeServices.Coerce(RuntimeServices.Coerce(str, typeof(string)), typeof(string)));
		titleMC.alpha=0;

		// Fades in over 0.4 s while moving to mid-screen in screen-scaled units; for example, a
		// height of 640 at screenRate 1 gives y 320. Completion then schedules the fade-out.
		Tweener.addTween(titleMC,new Boo.Lang.Hash{{"time",0.4f},{"alpha",1},{"y",UnityEngine.Screen.height/2/globalParam.screenRate},{"transition","easeInSine"}}).OnComplete(removeTitle);
		
	}

	/// <summary>
	/// After a 3 s delay, fades out while drifting 10 units down, then removes the clip and clears
	/// titleMC so animationTitle sees no title.
	/// </summary>
	public virtual void  removeTitle (){
		Tweener.addTween(titleMC,new Boo.Lang.Hash{{"delay",3},{"time",0.4f},{"alpha",0},{"y",(UnityEngine.Screen.height/2/globalParam.screenRate+10)},{"transition","easeOutSine"}}).OnComplete(delegate{
			screen.removeChild(titleMC);
			titleMC=null;
		});
	}

	public virtual void  removeTitle2 (){
		
	}

	/// <summary>
	/// Bar width is the ratio of remaining life; for example, life 3 of maxLife 10 gives scaleX
	/// 0.3.
	/// </summary>
	public virtual void  updateWeapon (){
		smallBarMC.scaleX=UnityScript.Lang.UnityBuiltins.parseFloat(globalParam.currentWeapon.life) /UnityScript.Lang.UnityBuiltins.parseFloat(globalParam.currentWeapon.maxLife);
	}

	/// <summary>
	/// Weapon id 1 never wears out. A weapon at life 0 or below is swapped for the first slot
	/// holding id 1, its own slot is reset, and the inventory is compacted. If no slot holds id 1,
	/// the code goes on to the decrement below.
	/// </summary>
	public virtual void  useWeapon (){
		if (globalParam.currentWeapon.id==1)
			return;

		if (globalParam.currentWeapon.life<=0){
			for (int i=0; i<9; i++){
				if (globalParam.currentItem[i].id==1){
					wpInfo defaultWeapon=globalParam.currentItem[i];
					animationTitle("Your weapon has expired");
					this.smallBarMC.scaleX=0;
					for (int j=0; j<9; j++){
						if (globalParam.currentWeapon.serialID==globalParam.currentItem[j].serialID){
							globalParam.currentItem[j].resetAll();
							break;
						}
					}
					//Remove from the list
					wpInfo[] tempList=new wpInfo[9];
					for (int k=0; k<9; k++)
						tempList[k]=new wpInfo();
					
					int cnt=0;
					for (int l=0; l<9; l++){
						if (globalParam.currentItem[l].serialID!=-100){
							tempList[cnt]=globalParam.currentItem[l];
							cnt++;
						}
					}

					globalParam.currentItem=tempList;
					globalParam.currentWeapon=defaultWeapon;
					mainCharacter.SendMessage("updateWeapon");
					globalParam.saveCurrent();
					globalParam.setBasicData();
					itemMC.gotoAndStop(globalParam.currentWeapon.id);
					return;
				}
			}
		}
		
		// Uses one charge and copies the new life into the inventory slot with the same serialID.
		// Example: life 1 becomes 0 and the bar empties, and the next use triggers the swap above.
		globalParam.currentWeapon.life=globalParam.currentWeapon.life-1;
		for (int l=0; l<9; l++){
			if (globalParam.currentItem[l].serialID==globalParam.currentWeapon.serialID){
				globalParam.currentItem[l].life=globalParam.currentWeapon.life;
				break;
			}
		}
		updateWeapon();
	}

	/// <summary>
	/// Waits 0.1 s of game time before deciding, then pauses play.
	/// </summary>
	public virtual System.Collections.IEnumerator showAlertWPConm (UnityEngine.GameObject _itemObj){
		float startTime=UnityEngine.Time.time;
		while (UnityEngine.Time.time<startTime+0.1f)
			yield return null;

		// Only one pickup dialog is shown at a time. A pickup that comes while one is open, or
		// while another waits above, is turned down as a cancel would, so it can be taken later.
		if (!RuntimeServices.EqualityOperator(confirmRef,null) || !RuntimeServices.EqualityOperator(confirmMC,null)){
			_itemObj.SendMessage("setResult",false);
			yield break;
		}

		setAlive(false);
		// Slots with serialID -100 count as empty. Nine occupied slots bring up the full-inventory
		// notice; otherwise the found dialog opens and wpIndex and itemObj are kept for callItem.
		int cnt=0;
		for (int i=0; i<9; i++){
			if (globalParam.currentItem[i].serialID!=-100)
				cnt++;
		}

		if (cnt>=9){
			overWpFLG=true;
			itemObj=_itemObj;
			showAlert();
		}
		else{
			overWpFLG=false;
			int _itemNum=((ItemObj)_itemObj.GetComponent(typeof(ItemObj))).itemNum;
			confirmRef=new ItemFoundDialog((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:WPconfirmMC", typeof(string))))));
			screen.addChild(confirmRef.getContainer());	
			confirmRef.init(globalParam,_itemNum,_itemObj);
			wpIndex=_itemNum;
			itemObj=_itemObj;
		}
	}

	/// <summary>
	/// Reuses the confirm clip as a one-button notice: okMC is hidden, and cancelMC is relabelled
	/// "OK" and centred at x 480. Its click goes to the cancelMC branch of onPlayClick.
	/// </summary>
	public virtual void  showAlert (){
		if (!RuntimeServices.EqualityOperator(confirmRef,null))
			confirmRef=null;

		confirmMC=new pumpkin.display.MovieClip((string)(RuntimeServices.Coerce(RuntimeServices.Coerce(globalParam.resourceRoot, typeof(string)), typeof(string)))+((string)((RuntimeServices.Coerce("start_ui.swf:confirmMC", typeof(string))))));
		screen.addChild(confirmMC);
		pumpkin.display.MovieClip yesMC=confirmMC.getChildByName<pumpkin.display.MovieClip>("okMC");
		pumpkin.display.MovieClip noMC=confirmMC.getChildByName<pumpkin.display.MovieClip>("cancelMC");
		pumpkin.text.TextField uibtext = confirmMC.getChildByName<pumpkin.text.TextField>("txt1");
		pumpkin.text.TextField uibtext2= confirmMC.getChildByName<pumpkin.text.TextField>("txt2");
		uibtext.text="YOU CAN ONLY CARRY 9 ITEMS";
		uibtext2.text="Delete an item to get a new one";

		 uibtext.y=uibtext.y+40;
		 uibtext2.y=uibtext2.y+40;
		

		 pumpkin.text.TextField uibtext3 = noMC.getChildByName<pumpkin.text.TextField>("txt");
		uibtext3.text="OK";
		yesMC.visible=false;
		setBTN(noMC,true);
		noMC.x=480;		
	}

	/// <summary>
	/// Every call also refreshes the weapon icon and bar. With timeScale at 0, Time.time and
	/// WaitForSeconds stand still, which also holds the countdown and the coroutines.
	/// </summary>
	public virtual void  setAlive (object flg){
		if (!RuntimeServices.EqualityOperator(itemMC,null)){
			itemMC.gotoAndStop(globalParam.currentWeapon.id);
			updateWeapon();
		}

		if (!RuntimeServices.ToBool(flg)){
			Joys.gameObject.active=false;
			btn.gameObject.active=false;
			UnityEngine.Time.timeScale=0;
		}
		else{
			UnityEngine.Time.timeScale=1;
			Joys.gameObject.active=true;
			btn.gameObject.active=true;
		}
	}

	/// <summary>
	/// Closes the found dialog if open, then tells the pickup object the result; only acceptance
	/// adds item wpIndex to the inventory.
	/// </summary>
	public virtual void  callItem (bool flg){
		if (!RuntimeServices.EqualityOperator(confirmRef,null)){
			screen.removeChild(confirmRef.getContainer());
			confirmRef=null;
		}

		if (flg){
			itemObj.SendMessage("setResult",true);
			globalParam.addItem(wpIndex);
		}
		else{
			itemObj.SendMessage("setResult",false);
		}
	}

	/// <summary>
	/// Health is not clamped here, and setHP limits only the bar. The character gets "die" at 0 or
	/// below and "react" otherwise.
	/// </summary>
	public virtual void  ApplyDamage (float _damage){
		globalParam.health=globalParam.health-_damage;
		if (globalParam.health<=0)
			mainCharacter.SendMessage("setAction","die");
		else
			mainCharacter.SendMessage("setAction","react");

		setHP();
	}

	/// <summary>
	/// Frame 2 marks health at or below 40%. The bar slides left by the missing fraction; for
	/// example, a width of 123 at hp 0.5 gives x = floor(61.5-123) = -62.
	/// </summary>
	public virtual void  setHP (){
		barMC.gotoAndStop(1);
		float hp=globalParam.health/globalParam.maxHealth;
		if (hp<=0.4f)
			barMC.gotoAndStop(2);

		if (hp<=0)
			hp=0;

		barMC.x=UnityEngine.Mathf.Floor(hp*barMC.width-barMC.width);
	}

	/// <summary>
	/// Healing is capped at maxHealth.
	/// </summary>
	public virtual void  healPlayer (float num){
		globalParam.health=globalParam.health+num;
		if (globalParam.health>globalParam.maxHealth)
			globalParam.health=globalParam.maxHealth;
		setHP();
	}

	public virtual void  setKilledTotal (){
		zombie_txt.text=globalParam.ZombieScore +" Killed";
	}

	public virtual void  removeCon (){
		
	}

	public virtual void  setContents (string n){
		
	}

	public virtual void  oncontentsBackClick (pumpkin.events.CEvent e){
	
	}

	public virtual void  updateZombieScore (){
		globalParam.ZombieScore=globalParam.ZombieScore+1;
		setKilledTotal();
	}

	/// <summary>
	/// Minutes are not capped: 125 gives "02:05" and 6000 gives "100:00".
	/// </summary>
	public virtual string  FormatTime (object time){
		int intTime=RuntimeServices.UnboxInt32(time);
    	int minutes = intTime / 60;
    	int seconds = intTime % 60;
    	return String.Format("{0:00}:{1:00}", minutes, seconds);
	}
}
