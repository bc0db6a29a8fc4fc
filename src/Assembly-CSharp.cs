/*
 * Builds a stage-select screen on a Flash-style display list that a sub-camera overlays, and reads
 * the game's progress from the scene's GameManager. That progress unlocks stage tiles, sets the
 * health bar, and sets the character frame, weapon icon and kill count. Every button shares one
 * set of click and hover handlers, which act on the clicked clip's name. A click can page the tile
 * strip, open the character or item screen (this screen stays hidden until a callback restores
 * it), or load the preloader with a chosen scene number. Also here: a bootstrap that sizes the
 * stage and spawns prefabs, a camera-relative scaler, and adapters that wrap typed array and list
 * writers as untyped delegates.
 */
using System;
public class bovverSelectUI : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Start overwrites this with the first GameManager found in the scene, so any inspector value
	/// is replaced; every read of level, health, score, weapon and sound goes through it.
	/// </summary>
	public GameManager globalParam ;
	public UnityEngine.Camera subCamera ;
	public UnityEngine.GameObject characterScreen ;
	public UnityEngine.GameObject FingerObj ;
	public UnityEngine.GameObject CharaRefer ;
	/// <summary>
	/// Comes from the sub-camera's overlay behaviour; the item panel is added here directly,
	/// outside screen, so it stays visible while screen is hidden.
	/// </summary>
	public pumpkin.display.Stage stage ;
	/// <summary>
	/// Root sprite scaled by screenRate; disableScreen and callBackFunc toggle its visibility to
	/// hand input to another screen and take it back.
	/// </summary>
	public pumpkin.display.Sprite screen ;
	public pumpkin.display.MovieClip game_ui ;
	public pumpkin.display.MovieClip stageUI ;
	public pumpkin.display.MovieClip charaMC ;
	public pumpkin.display.MovieClip wpMC ;
	public pumpkin.text.TextField txt1 ;
	public pumpkin.display.MovieClip btn1MC ;
	public pumpkin.display.MovieClip btn2MC ;
	public pumpkin.display.MovieClip barMC ;
	public pumpkin.display.MovieClip HPUI ;
	public pumpkin.display.MovieClip iconMC ;
	public pumpkin.text.TextField wpTXT ;
	public pumpkin.display.MovieClip itemMC ;
	public pumpkin.display.MovieClip changeMC ;
	public pumpkin.display.MovieClip wbtnMC ;
	public pumpkin.display.MovieClip c1MC ;
	public pumpkin.display.MovieClip c2MC ;
	public bool isCollect = new bool();
	/// <summary>
	/// Set when moveContents starts a page tween and cleared by setMOVE when the tween completes;
	/// while set, hover-enter and click handlers return at once.
	/// </summary>
	bool moveFLG = new bool();
	bovverItem itemRef ;
	bovverPause pauseRef ;
	ItemFoundDialog confirmRef ;
	pumpkin.display.MovieClip confirmMC ;
	pumpkin.display.Sprite bgMC ;
	int wpIndex = new int();
	UnityEngine.GameObject itemObj ;
	/// <summary>
	/// Offset between the pointer x and stageUI.x at drag start, so moveTo keeps the grabbed point
	/// under the pointer.
	/// </summary>
	float startPos = new float();
	/// <summary>
	/// Resolves every clip field by child name, so it must run before any handler or updateUI; the
	/// child names must match the symbol's instance names.
	/// </summary>
	public virtual void Start() {
		this.globalParam = (((GameManager)(UnityEngine.Object)UnityEngine.Object.FindObjectOfType(typeof(GameManager)))) ;
		// The sub-camera must carry a MovieClipOverlayCameraBehaviour, since the cast result is
		// used without a check.
		var subCam2D = ((MovieClipOverlayCameraBehaviour)(((UnityEngine.Component)this.subCamera).GetComponent("MovieClipOverlayCameraBehaviour")));
		this.stage = subCam2D.stage;
		this.screen = new pumpkin.display.Sprite();
		((pumpkin.display.DisplayObjectContainer)this.stage).addChild((pumpkin.display.DisplayObject)this.screen);
		((pumpkin.display.DisplayObject)this.screen).scaleX = this.globalParam.screenRate ;
		((pumpkin.display.DisplayObject)this.screen).scaleY = this.globalParam.screenRate ;
		// Loads the selectPageUI symbol from start_ui.swf under the manager's resource root and
		// adds it under the scaled screen.
		this.game_ui = new pumpkin.display.MovieClip((this.globalParam.resourceRoot + "start_ui.swf:selectPageUI"));
		((pumpkin.display.DisplayObjectContainer)this.screen).addChild((pumpkin.display.DisplayObject)this.game_ui);
		this.stageUI = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.game_ui).getChildByName<pumpkin.display.MovieClip>("stageUI")));
		this.charaMC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.game_ui).getChildByName<pumpkin.display.MovieClip>("charaMC")));
		// The field named wpMC holds the child called eqMC, whose own txt1 and iconMC show the
		// current weapon.
		this.wpMC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.game_ui).getChildByName<pumpkin.display.MovieClip>("eqMC")));
		this.btn1MC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.game_ui).getChildByName<pumpkin.display.MovieClip>("btn1MC")));
		this.btn2MC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.game_ui).getChildByName<pumpkin.display.MovieClip>("btn2MC")));
		this.changeMC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.game_ui).getChildByName<pumpkin.display.MovieClip>("changeMC")));
		this.wbtnMC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.game_ui).getChildByName<pumpkin.display.MovieClip>("wbtnMC")));
		this.c1MC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.game_ui).getChildByName<pumpkin.display.MovieClip>("c1MC")));
		this.c2MC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.game_ui).getChildByName<pumpkin.display.MovieClip>("c2MC")));
		this.iconMC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.wpMC).getChildByName<pumpkin.display.MovieClip>("iconMC")));
		this.wpTXT = ((pumpkin.text.TextField)(((pumpkin.display.DisplayObject)this.wpMC).getChildByName<pumpkin.text.TextField>("txt1")));
		// The same child name txt1 as wpTXT, but taken from game_ui instead of eqMC; this one
		// shows the kill count.
		this.txt1 = ((pumpkin.text.TextField)(((pumpkin.display.DisplayObject)this.game_ui).getChildByName<pumpkin.text.TextField>("txt1")));
		this.HPUI = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.game_ui).getChildByName<pumpkin.display.MovieClip>("hpMC")));
		this.barMC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.HPUI).getChildByName<pumpkin.display.MovieClip>("barMC")));
		((pumpkin.display.DisplayObject)this.c1MC).visible = true;
		((pumpkin.display.DisplayObject)this.c2MC).visible = false;
		{
			// Visits the nine stage tiles a1MC to a9MC, locking each and then unlocking those the
			// player has reached.
			int stageIndex = new int();
			stageIndex = 0;
			while (stageIndex<9){
				// This local shadows the wpMC field; index 0 gives the name a1MC, and the leading
				// "a" is what the handlers test to treat a clip as a stage tile.
				var wpMC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)this.stageUI).getChildByName<pumpkin.display.MovieClip>(("a" + (stageIndex + 1) + "MC"))));
				var txt1 = ((pumpkin.text.TextField)(((pumpkin.display.DisplayObject)wpMC).getChildByName<pumpkin.text.TextField>("txt1")));
				var txt2 = ((pumpkin.text.TextField)(((pumpkin.display.DisplayObject)wpMC).getChildByName<pumpkin.text.TextField>("txt2")));
				var skMC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)wpMC).getChildByName<pumpkin.display.MovieClip>("skMC")));
				var stageMC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)wpMC).getChildByName<pumpkin.display.MovieClip>("stageMC")));
				var lockMC = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)wpMC).getChildByName<pumpkin.display.MovieClip>("lockMC")));
				// Resets each tile to its locked look before the unlock test, so only the unlock
				// branch changes it.
				skMC.gotoAndStop(1);
				stageMC.gotoAndStop(1);
				((pumpkin.display.DisplayObject)lockMC).visible = true;
				// The stage artwork shows the tile's 1-based number as its frame, e.g. index 4
				// shows frame 5.
				stageMC.gotoAndStop((stageIndex + 1));
				// GameLevel 3 unlocks indexes 0 to 2 (a1MC to a3MC); GameLevel 0 leaves all nine
				// locked. Listeners go on skMC, and the handlers climb to its parent tile.
				if ((this.globalParam.GameLevel > stageIndex)) {
					((bovverSelectUI)this).setBTN(skMC, true);
					((pumpkin.display.DisplayObject)lockMC).visible = false;
					skMC.gotoAndStop(2);
				}
				stageIndex+=1;
			}
		}
		((pumpkin.display.DisplayObject)this.HPUI).clipRect = new UnityEngine.Rect(0f, 0f, 123f, 20f);
		((pumpkin.display.DisplayObject)this.HPUI).hasClipRect = true;
		// Stops the bar timeline so it keeps the frame setHP picks.
		this.barMC.stop();
		((bovverSelectUI)this).setHP();
		((bovverSelectUI)this).updateUI();
		((bovverSelectUI)this).setBTN(this.c1MC, true);
		((bovverSelectUI)this).setBTN(this.changeMC, true);
		((bovverSelectUI)this).setBTN(this.wbtnMC, true);
		// From GameLevel 6 the screen opens on the second page; moveFLG stays set during that
		// half-second tween, so early clicks are ignored.
		if ((this.globalParam.GameLevel >= 6)) {
			((bovverSelectUI)this).moveContents("RIGHT");
		}
	}

	/// <summary>
	/// Shows health as a bar slid left by the missing fraction: with width 120 and gauge 0.5, x =
	/// floor(60 − 120) = −60. Gauge 1 gives 0, and gauge 0 hides the whole bar. At 40% or less it
	/// switches to frame 2.
	/// </summary>
	public virtual void setHP() {
		var gauge = (this.globalParam.health / this.globalParam.maxHealth);
		if ((gauge <= 0.4f)) {
			this.barMC.gotoAndStop(2);
		}
		((pumpkin.display.DisplayObject)this.barMC).x = UnityEngine.Mathf.Floor(((gauge * ((pumpkin.display.DisplayObject)this.barMC).width) - ((pumpkin.display.DisplayObject)this.barMC).width));
	}

	/// <summary>
	/// Every button gets the same three handlers, which tell buttons apart by name; false removes
	/// them and clears buttonMode.
	/// </summary>
	public virtual void setBTN(pumpkin.display.MovieClip btn, bool flag) {
		if (flag) {
			((pumpkin.display.Sprite)btn).buttonMode = true;
			((pumpkin.events.EventDispatcher)btn).addEventListener(pumpkin.events.MouseEvent.CLICK, new pumpkin.events.EventDispatcher.EventCallback(this.onPlayClick));
			((pumpkin.events.EventDispatcher)btn).addEventListener(pumpkin.events.MouseEvent.MOUSE_ENTER, new pumpkin.events.EventDispatcher.EventCallback(this.onButtonMouseEnter));
			((pumpkin.events.EventDispatcher)btn).addEventListener(pumpkin.events.MouseEvent.MOUSE_LEAVE, new pumpkin.events.EventDispatcher.EventCallback(this.onButtonMouseLeave));
		}
		else {
			((pumpkin.display.Sprite)btn).buttonMode = false;
			((pumpkin.events.EventDispatcher)btn).removeEventListener(pumpkin.events.MouseEvent.CLICK, new pumpkin.events.EventDispatcher.EventCallback(this.onPlayClick));
			((pumpkin.events.EventDispatcher)btn).removeEventListener(pumpkin.events.MouseEvent.MOUSE_ENTER, new pumpkin.events.EventDispatcher.EventCallback(this.onButtonMouseEnter));
			((pumpkin.events.EventDispatcher)btn).removeEventListener(pumpkin.events.MouseEvent.MOUSE_LEAVE, new pumpkin.events.EventDispatcher.EventCallback(this.onButtonMouseLeave));
		}
	}

	/// <summary>
	/// Example: pointer at x 500 with stageUI at −960 gives startPos 1460, so a later pointer x of
	/// 600 places the strip at −860.
	/// </summary>
	public virtual void startDrag(UnityEngine.Vector2 _start) {
		var start = _start;
		this.startPos = (start.x - ((pumpkin.display.DisplayObject)this.stageUI).x);
	}

	/// <summary>
	/// Clamps stageUI.x to the range −960 to 0, the same two end positions moveContents tweens to;
	/// any positive drag snaps to 0.
	/// </summary>
	public virtual void moveTo(UnityEngine.Vector2 pos) {
		var transPos = (pos.x - this.startPos);
		if ((transPos >= 0)) {
			((pumpkin.display.DisplayObject)this.stageUI).x = 0f;
		}
		else {
			if ((transPos <= -960)) {
				((pumpkin.display.DisplayObject)this.stageUI).x = -960f;
			}
			else {
				((pumpkin.display.DisplayObject)this.stageUI).x = transPos;
			}
		}
	}

	/// <summary>
	/// "RIGHT" shows the second page at x −960; any other value, not just "LEFT", shows the first
	/// page at 0. It also swaps which arrow is visible and has listeners.
	/// </summary>
	public virtual void moveContents(object str) {
		this.moveFLG = true;
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(str, "RIGHT")) {
			((pumpkin.display.DisplayObject)this.c1MC).visible = false;
			((pumpkin.display.DisplayObject)this.c2MC).visible = true;
			((bovverSelectUI)this).setBTN(this.c2MC, true);
			((bovverSelectUI)this).setBTN(this.c1MC, false);
			// Half-second tween of the strip; OnComplete calls setMOVE, which is the only place
			// moveFLG is cleared.
			pumpkin.tweener.Tweener.addTween(this.stageUI, ((System.Collections.Hashtable)(new Boo.Lang.Hash {
				{"time",0.5f},
				{"x",-960},
				{"transition","easeOutSine"},}))).OnComplete(new pumpkin.tweener.TweenerObj.Callback(this.setMOVE));
		}
		else {
			((pumpkin.display.DisplayObject)this.c2MC).visible = false;
			((pumpkin.display.DisplayObject)this.c1MC).visible = true;
			pumpkin.tweener.Tweener.addTween(this.stageUI, ((System.Collections.Hashtable)(new Boo.Lang.Hash {
				{"time",0.5f},
				{"x",0},
				{"transition","easeOutSine"},}))).OnComplete(new pumpkin.tweener.TweenerObj.Callback(this.setMOVE));
			((bovverSelectUI)this).setBTN(this.c2MC, false);
			((bovverSelectUI)this).setBTN(this.c1MC, true);
		}
	}

	/// <summary>
	/// Tween-complete callback that ends the paging lock.
	/// </summary>
	public virtual void setMOVE() {
		this.moveFLG = false;
	}

	/// <summary>
	/// Grows the hovered button to 1.3×; for a tile's skMC the parent tile grows instead. wbtnMC
	/// and changeMC do not scale.
	/// </summary>
	public virtual void onButtonMouseEnter(pumpkin.events.CEvent e) {
		if (this.moveFLG) return;
		var mc = (((pumpkin.display.MovieClip)(e.currentTarget as pumpkin.display.MovieClip)));
		// Stays empty when the parent has no name, so no redirect to the parent happens.
		var pmc_name = string.Empty;
		if ((((pumpkin.display.DisplayObject)mc.parent).name != null)) {
			pmc_name = ((pumpkin.display.DisplayObject)((pumpkin.display.DisplayObject)mc.parent)).name.Substring(0, 1);
		}
		var back_mc = mc;
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pmc_name, "a")) {
			back_mc = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)mc).parent));
		}
		if ((((((pumpkin.display.DisplayObject)mc).name != "wbtnMC")&&(((pumpkin.display.DisplayObject)mc).name != "changeMC")))) {
			// Removing pending tweens first stops a half-finished leave tween from fighting this
			// one.
			pumpkin.tweener.Tweener.removeTweens((back_mc as System.Object));
			pumpkin.tweener.Tweener.addTween(back_mc, ((System.Collections.Hashtable)(new Boo.Lang.Hash {
				{"time",0.3f},
				{"scaleX",1.3f},
				{"scaleY",1.3f},
				{"transition","easeOutBack"},})));
		}
	}

	/// <summary>
	/// Shrinks back to 1× over 0.2 s; it has no moveFLG check, so a tile enlarged before paging
	/// still returns to normal size.
	/// </summary>
	public virtual void onButtonMouseLeave(pumpkin.events.CEvent e) {
		var mc = (((pumpkin.display.MovieClip)(e.currentTarget as pumpkin.display.MovieClip)));
		var pmc_name = string.Empty;
		if ((((pumpkin.display.DisplayObject)mc.parent).name != null)) {
			pmc_name = ((pumpkin.display.DisplayObject)((pumpkin.display.DisplayObject)mc.parent)).name.Substring(0, 1);
		}
		var back_mc = mc;
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pmc_name, "a")) {
			back_mc = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)mc).parent));
		}
		if ((((((pumpkin.display.DisplayObject)mc).name != "wbtnMC")&&(((pumpkin.display.DisplayObject)mc).name != "changeMC")))) {
			pumpkin.tweener.Tweener.removeTweens((back_mc as System.Object));
			pumpkin.tweener.Tweener.addTween(back_mc, ((System.Collections.Hashtable)(new Boo.Lang.Hash {
				{"time",0.2f},
				{"scaleX",1},
				{"scaleY",1},
				{"transition","easeInBack"},})));
		}
	}

	/// <summary>
	/// Maps the clicked clip to a tile as the hover handlers do, then acts by name: pause, page
	/// arrows, character screen, item panel or stage tile.
	/// </summary>
	public virtual void onPlayClick(pumpkin.events.CEvent e) {
		if (this.moveFLG) return;
		var mc = (((pumpkin.display.MovieClip)(e.currentTarget as pumpkin.display.MovieClip)));
		var pmc_name = string.Empty;
		if ((((pumpkin.display.DisplayObject)mc.parent).name != null)) {
			pmc_name = ((pumpkin.display.DisplayObject)((pumpkin.display.DisplayObject)mc.parent)).name.Substring(0, 1);
		}
		var back_mc = mc;
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pmc_name, "a")) {
			back_mc = ((pumpkin.display.MovieClip)(((pumpkin.display.DisplayObject)mc).parent));
		}
		UnityEngine.Debug.Log(("TEST:::::" + ((pumpkin.display.DisplayObject)back_mc).name));
		if ((((pumpkin.display.DisplayObject)back_mc).name == "pauseMC")) {
			// A clip named pauseMC freezes game time with timeScale 0.
			UnityEngine.Time.timeScale = 0f;
			this.globalParam.playButtonSound(0);
		}
		else {
			// Arrows are hidden by the page change while still enlarged from hover, so each one is
			// reset to 1× as part of the click.
			if ((((pumpkin.display.DisplayObject)back_mc).name == "c2MC")) {
				((bovverSelectUI)this).moveContents("LEFT");
				pumpkin.tweener.Tweener.removeTweens((back_mc as System.Object));
				pumpkin.tweener.Tweener.addTween(back_mc, ((System.Collections.Hashtable)(new Boo.Lang.Hash {
					{"time",0.2f},
					{"scaleX",1},
					{"scaleY",1},
					{"transition","easeInBack"},})));
			}
			else {
				if ((((pumpkin.display.DisplayObject)back_mc).name == "c1MC")) {
					pumpkin.tweener.Tweener.removeTweens((back_mc as System.Object));
					pumpkin.tweener.Tweener.addTween(back_mc, ((System.Collections.Hashtable)(new Boo.Lang.Hash {
						{"time",0.2f},
						{"scaleX",1},
						{"scaleY",1},
						{"transition","easeInBack"},})));
					((bovverSelectUI)this).moveContents("RIGHT");
				}
				else {
					// Hides this screen and spawns the character screen, giving it a wrapped
					// callBackFunc through setMode so it can restore this screen later.
					if ((((pumpkin.display.DisplayObject)back_mc).name == "changeMC")) {
						this.globalParam.playButtonSound(0);
						((bovverSelectUI)this).disableScreen();
						// A new instance is created on each click.
						var characterMC = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.characterScreen));
						characterMC.SendMessage("setMode", new CallbackWrapper((this.callBackFunc)));
					}
					else {
						// The item panel goes on stage, not screen, so it needs its own screenRate
						// scaling; its close callback is callBackRemove.
						if ((((pumpkin.display.DisplayObject)back_mc).name == "wbtnMC")) {
							this.globalParam.playButtonSound(0);
							((bovverSelectUI)this).disableScreen();
							this.itemRef = new bovverItem((this.globalParam.resourceRoot + "start_ui.swf:itemMC"));
							((pumpkin.display.DisplayObjectContainer)this.stage).addChild(this.itemRef.getContainer());
							var ownerMC = this.itemRef.getContainer();
							((pumpkin.display.DisplayObject)ownerMC).scaleX = this.globalParam.screenRate;
							((pumpkin.display.DisplayObject)ownerMC).scaleY = this.globalParam.screenRate;
							this.itemRef.init(null, this.globalParam, true, new CallbackWrapper((this.callBackRemove)));
						}
						else {
							// Stage tile: only the single character after "a" is parsed, so "a7MC"
							// gives sceneNum 7. Only unlocked tiles have listeners, so locked
							// stages never reach here.
							if ((((pumpkin.display.DisplayObject)back_mc).name.Substring(0, 1) == "a")) {
								this.globalParam.playButtonSound(1);
								this.globalParam.sceneNum = UnityScript.Lang.UnityBuiltins.parseInt(((pumpkin.display.DisplayObject)back_mc).name.Substring(1, 1));
								UnityEngine.Application.LoadLevel("preloader");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Must run while itemRef still holds the panel it added; it then restores this screen the same
	/// way the character screen does.
	/// </summary>
	public virtual void callBackRemove() {
		((pumpkin.display.DisplayObjectContainer)this.stage).removeChild(this.itemRef.getContainer());
		this.callBackFunc();
	}

	/// <summary>
	/// Tells the finger object to disable itself and hides the UI, so input goes to the screen that
	/// opens next.
	/// </summary>
	public virtual void disableScreen() {
		this.FingerObj.SendMessage("OnDisable");
		((pumpkin.display.DisplayObject)this.screen).visible = false;
	}

	/// <summary>
	/// Undoes disableScreen, then refreshes the labels so a character or weapon chosen in the other
	/// screen shows up.
	/// </summary>
	public virtual void callBackFunc() {
		((pumpkin.display.DisplayObject)this.screen).visible = true;
		this.FingerObj.SendMessage("OnEnable");
		this.updateUI();
	}

	/// <summary>
	/// characterType and the current weapon id are used directly as frame numbers; health is not
	/// redrawn here.
	/// </summary>
	public virtual void updateUI() {
		this.charaMC.gotoAndStop(this.globalParam.characterType);
		this.txt1.text = (this.globalParam.ZombieScore + " ZOMBIES KILLED");
		this.iconMC.gotoAndStop(this.globalParam.currentWeapon.id);
	}
}


/// <summary>
/// Scene bootstrap: it publishes itself as a static instance, fits the overlay stage to the window
/// and spawns the start prefabs.
/// </summary>
public class bovverStart : UnityEngine.MonoBehaviour {
	public UnityEngine.Camera subCamera ;
	static public string resourceRoot = "bovver/swf/";
	public float screenWidth = new float();
	public float screenHeight = new float();
	public UnityEngine.GameObject bovverScreen ;
	public UnityEngine.GameObject CharacterScreen ;
	public UnityEngine.GameObject bgGroundTop ;
	public UnityEngine.GameObject fireLogo ;
	/// <summary>
	/// Set in Awake, so getInstance returns null before any instance has awoken, and it returns the
	/// most recently awoken one if there are several.
	/// </summary>
	static public bovverStart instance ;
	public static bovverStart getInstance() {
		return bovverStart.instance;
	}

	public virtual void Awake() {
		bovverStart.instance = this;
	}

	/// <summary>
	/// Sets the stage to the real pixel size, then spawns the ground, the fire logo (particles
	/// stopped and renderer hidden) and the select screen prefab.
	/// </summary>
	public virtual void Start() {
		var subCam2D = ((MovieClipOverlayCameraBehaviour)(((UnityEngine.Component)this.subCamera).GetComponent("MovieClipOverlayCameraBehaviour")));
		var stage = subCam2D.stage;
		stage.stageWidth = UnityEngine.Screen.width;
		stage.stageHeight = UnityEngine.Screen.height;
		UnityEngine.Object.Instantiate(this.bgGroundTop);
		var fire = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.fireLogo));
		((UnityEngine.ParticleSystem)(fire.GetComponent(typeof(UnityEngine.ParticleSystem)))).Stop();
		fire.renderer.enabled = false;
		UnityEngine.Object.Instantiate(this.bovverScreen);
	}

	public virtual void Update() {
	}
	/// <summary>
	/// Sets the default 960 by 640 size.
	/// </summary>
	public bovverStart() {
		this.screenWidth = 960;
		this.screenHeight = 640;
	}
}


/// <summary>
/// Scales and places the object so it keeps its size relative to the camera view at its depth.
/// </summary>
public class setposition : UnityEngine.MonoBehaviour {
	public virtual void Start() {
		UnityEngine.Camera mainCamera = UnityEngine.Camera.mainCamera;
		// dz × tan(fov/2) is half the visible height at the object's depth. With dz 10 and fov 60,
		// tmpY = 0.003125 × 10 × 0.577 ≈ 0.018.
		var tmpY = (0.003125f * (((UnityEngine.Component)this).transform.position.z - ((UnityEngine.Component)mainCamera).transform.position.z) * UnityEngine.Mathf.Tan(((mainCamera.fov / 2f) * 3.1415927f) / 180f));
		UnityEngine.Debug.Log(("Z*::::" + tmpY));
		// For the example above, scale ≈ 18.04 on x and y, and 12.03 on z after the division by
		// 1.5.
		var scalY = (1000f * tmpY);
		UnityEngine.MonoBehaviour.print(("SCALE*:" + scalY));
		((UnityEngine.Component)this).transform.localScale = new UnityEngine.Vector3(scalY, scalY, (scalY / 1.5f));
		((UnityEngine.Component)this).transform.position = new UnityEngine.Vector3(((UnityEngine.Component)mainCamera).transform.position.x, (((UnityEngine.Component)mainCamera).transform.position.y - 3.5f), ((UnityEngine.Component)this).transform.position.z);
	}

	public virtual void Update() {
	}
}


/// <summary>
/// Explicit values fix each element type's integer code, so reordering members would not change
/// those codes.
/// </summary>
public enum ArrayType : int {
	Float = 0,
	Int32 = 1,
	Bool = 2,
	String = 3,
	Vector2 = 4,
	Vector3 = 5,
	Quaternion = 6,
	Color = 7,
}

/// <summary>
/// Wraps an int[] writer as an untyped ArrayAdapterDelegate; Invoke casts the list to int[] and
/// throws InvalidCastException for any other list type.
/// </summary>
[System.Serializable]internal sealed class IntArrayAdapter {
	protected IntArrayWriter inner;
	public void Invoke(System.Collections.IList arg0, byte[] arg1, int arg2) {
		this.inner(((int[])(arg0)), arg1, arg2);
	}

	public IntArrayAdapter(IntArrayWriter from) {
		this.inner = from;
	}
	public static ArrayAdapterDelegate Adapt(IntArrayWriter from) {
		return new ArrayAdapterDelegate(new IntArrayAdapter(from).Invoke);
	}

}
/// <summary>
/// Same wrapper for float[] writers; the passed list must really be a float[].
/// </summary>
[System.Serializable]internal sealed class FloatArrayAdapter {
	protected FloatArrayWriter inner;
	public void Invoke(System.Collections.IList arg0, byte[] arg1, int arg2) {
		this.inner(((float[])(arg0)), arg1, arg2);
	}

	public FloatArrayAdapter(FloatArrayWriter from) {
		this.inner = from;
	}
	public static ArrayAdapterDelegate Adapt(FloatArrayWriter from) {
		return new ArrayAdapterDelegate(new FloatArrayAdapter(from).Invoke);
	}

}
/// <summary>
/// Same wrapper for Vector2[] writers; the byte buffer and int argument pass through unchanged.
/// </summary>
[System.Serializable]internal sealed class Vector2ArrayAdapter {
	protected Vector2ArrayWriter inner;
	public void Invoke(System.Collections.IList arg0, byte[] arg1, int arg2) {
		this.inner(((UnityEngine.Vector2[])(arg0)), arg1, arg2);
	}

	public Vector2ArrayAdapter(Vector2ArrayWriter from) {
		this.inner = from;
	}
	public static ArrayAdapterDelegate Adapt(Vector2ArrayWriter from) {
		return new ArrayAdapterDelegate(new Vector2ArrayAdapter(from).Invoke);
	}

}
/// <summary>
/// Same wrapper for Vector3[] writers.
/// </summary>
[System.Serializable]internal sealed class Vector3ArrayAdapter {
	protected Vector3ArrayWriter inner;
	public void Invoke(System.Collections.IList arg0, byte[] arg1, int arg2) {
		this.inner(((UnityEngine.Vector3[])(arg0)), arg1, arg2);
	}

	public Vector3ArrayAdapter(Vector3ArrayWriter from) {
		this.inner = from;
	}
	public static ArrayAdapterDelegate Adapt(Vector3ArrayWriter from) {
		return new ArrayAdapterDelegate(new Vector3ArrayAdapter(from).Invoke);
	}

}
/// <summary>
/// Same wrapper for Quaternion[] writers.
/// </summary>
[System.Serializable]internal sealed class QuaternionArrayAdapter {
	protected QuaternionArrayWriter inner;
	public void Invoke(System.Collections.IList arg0, byte[] arg1, int arg2) {
		this.inner(((UnityEngine.Quaternion[])(arg0)), arg1, arg2);
	}

	public QuaternionArrayAdapter(QuaternionArrayWriter from) {
		this.inner = from;
	}
	public static ArrayAdapterDelegate Adapt(QuaternionArrayWriter from) {
		return new ArrayAdapterDelegate(new QuaternionArrayAdapter(from).Invoke);
	}

}
/// <summary>
/// Same wrapper for Color[] writers.
/// </summary>
[System.Serializable]internal sealed class ColorArrayAdapter {
	protected ColorArrayWriter inner;
	public void Invoke(System.Collections.IList arg0, byte[] arg1, int arg2) {
		this.inner(((UnityEngine.Color[])(arg0)), arg1, arg2);
	}

	public ColorArrayAdapter(ColorArrayWriter from) {
		this.inner = from;
	}
	public static ArrayAdapterDelegate Adapt(ColorArrayWriter from) {
		return new ArrayAdapterDelegate(new ColorArrayAdapter(from).Invoke);
	}

}
/// <summary>
/// List form: wraps a List&lt;int&gt; writer as a ListAdapterDelegate that takes no int argument;
/// the cast fails for other lists.
/// </summary>
[System.Serializable]internal sealed class IntListAdapter {
	protected IntListWriter inner;
	public void Invoke(System.Collections.IList arg0, byte[] arg1) {
		this.inner(((System.Collections.Generic.List<int>)(arg0)), arg1);
	}

	public IntListAdapter(IntListWriter from) {
		this.inner = from;
	}
	public static ListAdapterDelegate Adapt(IntListWriter from) {
		return new ListAdapterDelegate(new IntListAdapter(from).Invoke);
	}

}
/// <summary>
/// Same list wrapper for List&lt;float&gt; writers.
/// </summary>
[System.Serializable]internal sealed class FloatListAdapter {
	protected FloatListWriter inner;
	public void Invoke(System.Collections.IList arg0, byte[] arg1) {
		this.inner(((System.Collections.Generic.List<float>)(arg0)), arg1);
	}

	public FloatListAdapter(FloatListWriter from) {
		this.inner = from;
	}
	public static ListAdapterDelegate Adapt(FloatListWriter from) {
		return new ListAdapterDelegate(new FloatListAdapter(from).Invoke);
	}

}
/// <summary>
/// Same list wrapper for List&lt;Vector2&gt; writers.
/// </summary>
[System.Serializable]internal sealed class Vector2ListAdapter {
	protected Vector2ListWriter inner;
	public void Invoke(System.Collections.IList arg0, byte[] arg1) {
		this.inner(((System.Collections.Generic.List<UnityEngine.Vector2>)(arg0)), arg1);
	}

	public Vector2ListAdapter(Vector2ListWriter from) {
		this.inner = from;
	}
	public static ListAdapterDelegate Adapt(Vector2ListWriter from) {
		return new ListAdapterDelegate(new Vector2ListAdapter(from).Invoke);
	}

}
/// <summary>
/// Same list wrapper for List&lt;Vector3&gt; writers.
/// </summary>
[System.Serializable]internal sealed class Vector3ListAdapter {
	protected Vector3ListWriter inner;
	public void Invoke(System.Collections.IList arg0, byte[] arg1) {
		this.inner(((System.Collections.Generic.List<UnityEngine.Vector3>)(arg0)), arg1);
	}

	public Vector3ListAdapter(Vector3ListWriter from) {
		this.inner = from;
	}
	public static ListAdapterDelegate Adapt(Vector3ListWriter from) {
		return new ListAdapterDelegate(new Vector3ListAdapter(from).Invoke);
	}

}
/// <summary>
/// Same list wrapper for List&lt;Quaternion&gt; writers.
/// </summary>
[System.Serializable]internal sealed class QuaternionListAdapter {
	protected QuaternionListWriter inner;
	public void Invoke(System.Collections.IList arg0, byte[] arg1) {
		this.inner(((System.Collections.Generic.List<UnityEngine.Quaternion>)(arg0)), arg1);
	}

	public QuaternionListAdapter(QuaternionListWriter from) {
		this.inner = from;
	}
	public static ListAdapterDelegate Adapt(QuaternionListWriter from) {
		return new ListAdapterDelegate(new QuaternionListAdapter(from).Invoke);
	}

}
/// <summary>
/// Same list wrapper for List&lt;Color&gt; writers.
/// </summary>
[System.Serializable]internal sealed class ColorListAdapter {
	protected ColorListWriter inner;
	public void Invoke(System.Collections.IList arg0, byte[] arg1) {
		this.inner(((System.Collections.Generic.List<UnityEngine.Color>)(arg0)), arg1);
	}

	public ColorListAdapter(ColorListWriter from) {
		this.inner = from;
	}
	public static ListAdapterDelegate Adapt(ColorListWriter from) {
		return new ListAdapterDelegate(new ColorListAdapter(from).Invoke);
	}

}
