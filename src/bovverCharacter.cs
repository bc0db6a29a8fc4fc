/*
 * Runs a character-select screen drawn on a pumpkin display stage. Start builds the UI over a
 * black mask, then staggers tweens that bring in a menu, an info panel, three character buttons
 * and a start button; the last tween calls setButton to attach the mouse handlers. Clicking a
 * character button uses iTween to slide this game object left by that button's userData offset,
 * and when the slide ends moveInfoPanel shows that character's info frame and stat bars through
 * moveBar. Clicking start writes defaultID to the shared GameManager's characterType, then either
 * runs the callback given to setMode and removes the screen, or loads the preloader scene.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class bovverCharacter : MonoBehaviour
{
	/// <summary>
	/// Taken from the subCamera's overlay behaviour in Start; screen is added to it, and removed
	/// from it when start is clicked in callback mode.
	/// </summary>
	public pumpkin.display.Stage stage;

	public pumpkin.display.Sprite screen;

	/// <summary>
	/// A 960 by 640 black rectangle that slides off to the left to reveal the UI.
	/// </summary>
	public pumpkin.display.Sprite maskbox;

	/// <summary>
	/// Character number from 1 to 3 shown in the info panel; it is written back to GameManager only
	/// when start is clicked.
	/// </summary>
	public int defaultID;

	public GameManager globalParam;

	public pumpkin.display.MovieClip btn1;

	public pumpkin.display.MovieClip btn2;

	public pumpkin.display.MovieClip btn3;

	public pumpkin.display.MovieClip infoUI;

	public pumpkin.display.MovieClip startMC;

	public pumpkin.display.MovieClip bar1MC;

	public pumpkin.display.MovieClip bar2MC;

	public pumpkin.display.MovieClip bar3MC;

	public float orgX;

	public pumpkin.display.MovieClip character_ui;

	/// <summary>
	/// Set only by setMode; while SelectFLG is true, clicking start calls callBackFunc instead of
	/// loading a scene.
	/// </summary>
	private ICallable callBackFunc;

	private bool SelectFLG;

	/// <summary>
	/// Each array holds one stat bar's target scaleX per character, indexed by character number
	/// minus one; e.g. character 2 gives bars of 0.6, 0.4 and 0.9.
	/// </summary>
	private float[] characterData1;

	private float[] characterData2;

	private float[] characterData3;

	/// <summary>
	/// Captured in Start; each character's view sits at startpos.x minus that button's offset of 0,
	/// 2 or 4.
	/// </summary>
	public Vector3 startpos;

	public bovverCharacter()
	{
		defaultID = 1;
		characterData1 = new float[3]
		{
			0.6f,
			0.5f,
			0.7f
		};
		characterData2 = new float[3]
		{
			0.6f,
			0.4f,
			0.9f
		};
		characterData3 = new float[3]
		{
			0.5f,
			0.9f,
			0.3f
		};
	}

	/// <summary>
	/// Needs a GameManager in the scene and at least one object tagged subCamera, and the first one
	/// found must carry MovieClipOverlayCameraBehaviour.
	/// </summary>
	public virtual void Start()
	{
		startpos = base.transform.position;
		globalParam = (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager));
		defaultID = globalParam.characterType;
		GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("subCamera");
		MovieClipOverlayCameraBehaviour movieClipOverlayCameraBehaviour = gameObjectsWithTag[0].GetComponent("MovieClipOverlayCameraBehaviour") as MovieClipOverlayCameraBehaviour;
		stage = movieClipOverlayCameraBehaviour.stage;
		screen = new pumpkin.display.Sprite();
		stage.addChild(screen);
		maskbox = new pumpkin.display.Sprite();
		maskbox.graphics.drawSolidRectangle(Color.black, 0f, 0f, 960f, 640f);
		screen.addChild(maskbox);
		character_ui = new pumpkin.display.MovieClip(bovverStart.resourceRoot + "start_ui.swf:character_ui");
		screen.addChild(character_ui);
		pumpkin.display.MovieClip childByName = character_ui.getChildByName<pumpkin.display.MovieClip>("menuMC");
		infoUI = character_ui.getChildByName<pumpkin.display.MovieClip>("infoMC");
		btn1 = character_ui.getChildByName<pumpkin.display.MovieClip>("btn1MC");
		btn2 = character_ui.getChildByName<pumpkin.display.MovieClip>("btn2MC");
		btn3 = character_ui.getChildByName<pumpkin.display.MovieClip>("btn3MC");
		startMC = character_ui.getChildByName<pumpkin.display.MovieClip>("startMC");
		bar1MC = infoUI.getChildByName<pumpkin.display.MovieClip>("bar1MC");
		bar2MC = infoUI.getChildByName<pumpkin.display.MovieClip>("bar2MC");
		bar3MC = infoUI.getChildByName<pumpkin.display.MovieClip>("bar3MC");
		// The bars begin empty and grow later in moveBar.
		bar1MC.scaleX = 0f;
		bar2MC.scaleX = 0f;
		bar3MC.scaleX = 0f;
		screen.scaleX = globalParam.screenRate;
		screen.scaleY = globalParam.screenRate;
		// Both start just off the screen's edge, in the 640-high units of the scaled screen.
		childByName.y = Screen.height / globalParam.screenRate;
		infoUI.x = Screen.width / globalParam.screenRate;
		// Buttons and start are hidden at zero scale and alpha so the tweens below can pop them
		// in.
		btn1.scaleX = 0f;
		btn1.scaleY = 0f;
		btn1.alpha = 0f;
		btn2.scaleX = 0f;
		btn2.scaleY = 0f;
		btn2.alpha = 0f;
		btn3.scaleX = 0f;
		btn3.scaleY = 0f;
		btn3.alpha = 0f;
		// userData holds each character's x offset; onPlayClick reads it back as an int.
		btn1.userData = 0;
		btn2.userData = 2;
		btn3.userData = 4;
		startMC.scaleX = 0f;
		startMC.scaleY = 0f;
		startMC.alpha = 0f;
		// The info panel's frame number equals the character number.
		infoUI.gotoAndStop(defaultID);
		// Timeline: the mask leaves from 0 to 0.3 s, the menu rises at 0.7 s, info slides in at 1
		// s, buttons pop in at 1.4, 1.7 and 1.9 s, and start at 2.4 s.
		Hash maskTween = new Hash();
		maskTween.Add("time", 0.3f);
		maskTween.Add("x", -960);
		maskTween.Add("transition", "easeInQuint");
		pumpkin.tweener.Tweener.addTween(maskbox, maskTween);
		Hash menuTween = new Hash();
		menuTween.Add("delay", 0.7f);
		menuTween.Add("time", 0.4f);
		menuTween.Add("y", 493);
		menuTween.Add("transition", "easeOutQuint");
		pumpkin.tweener.Tweener.addTween(childByName, menuTween);
		Hash infoTween = new Hash();
		infoTween.Add("delay", 1);
		infoTween.Add("time", 0.6f);
		infoTween.Add("x", 393);
		infoTween.Add("transition", "easeOutQuint");
		pumpkin.tweener.Tweener.addTween(infoUI, infoTween);
		Hash btn1ScaleTween = new Hash();
		btn1ScaleTween.Add("delay", 1.4f);
		btn1ScaleTween.Add("time", 0.5f);
		btn1ScaleTween.Add("scaleX", 1);
		btn1ScaleTween.Add("scaleY", 1);
		btn1ScaleTween.Add("transition", "easeOutBack");
		pumpkin.tweener.Tweener.addTween(btn1, btn1ScaleTween);
		Hash btn1AlphaTween = new Hash();
		btn1AlphaTween.Add("delay", 1.5f);
		btn1AlphaTween.Add("time", 0.1f);
		btn1AlphaTween.Add("alpha", 1);
		btn1AlphaTween.Add("transition", "easeOutCubic");
		pumpkin.tweener.Tweener.addTween(btn1, btn1AlphaTween);
		Hash btn2ScaleTween = new Hash();
		btn2ScaleTween.Add("delay", 1.7f);
		btn2ScaleTween.Add("time", 0.5f);
		btn2ScaleTween.Add("scaleX", 1);
		btn2ScaleTween.Add("scaleY", 1);
		btn2ScaleTween.Add("transition", "easeOutBack");
		pumpkin.tweener.Tweener.addTween(btn2, btn2ScaleTween);
		Hash btn2AlphaTween = new Hash();
		btn2AlphaTween.Add("delay", 1.8f);
		btn2AlphaTween.Add("time", 0.1f);
		btn2AlphaTween.Add("alpha", 1);
		btn2AlphaTween.Add("transition", "easeOutCubic");
		pumpkin.tweener.Tweener.addTween(btn2, btn2AlphaTween);
		Hash btn3ScaleTween = new Hash();
		btn3ScaleTween.Add("delay", 1.9f);
		btn3ScaleTween.Add("time", 0.5f);
		btn3ScaleTween.Add("scaleX", 1);
		btn3ScaleTween.Add("scaleY", 1);
		btn3ScaleTween.Add("transition", "easeOutBack");
		pumpkin.tweener.Tweener.addTween(btn3, btn3ScaleTween);
		Hash btn3AlphaTween = new Hash();
		btn3AlphaTween.Add("delay", 2f);
		btn3AlphaTween.Add("time", 0.1f);
		btn3AlphaTween.Add("alpha", 1);
		btn3AlphaTween.Add("transition", "easeOutCubic");
		pumpkin.tweener.Tweener.addTween(btn3, btn3AlphaTween);
		Hash startScaleTween = new Hash();
		startScaleTween.Add("delay", 2.4f);
		startScaleTween.Add("time", 0.5f);
		startScaleTween.Add("scaleX", 1);
		startScaleTween.Add("scaleY", 1);
		startScaleTween.Add("transition", "easeOutBack");
		pumpkin.tweener.Tweener.addTween(startMC, startScaleTween);
		Hash startAlphaTween = new Hash();
		startAlphaTween.Add("delay", 2.5f);
		startAlphaTween.Add("time", 0.1f);
		startAlphaTween.Add("alpha", 1);
		startAlphaTween.Add("transition", "easeOutCubic");
		// Listeners are attached only when this last tween ends at 2.6 s, so no button reacts
		// during the intro.
		pumpkin.tweener.Tweener.addTween(startMC, startAlphaTween).OnComplete(new pumpkin.tweener.TweenerObj.Callback(setButton));
		// Frame 1 is idle, 2 is hover and 3 is selected, as the handlers use them.
		btn1.gotoAndStop(1);
		btn2.gotoAndStop(1);
		btn3.gotoAndStop(1);
		// Any characterType other than 1 or 2 is treated as the third character.
		int num = 0;
		if (globalParam.characterType == 1)
		{
			btn1.gotoAndStop(3);
		}
		else if (globalParam.characterType == 2)
		{
			num = 2;
			btn2.gotoAndStop(3);
		}
		else
		{
			num = 4;
			btn3.gotoAndStop(3);
		}
		// Jumps straight to the current character's offset without a tween; e.g. type 2 puts x at
		// startpos.x minus 2.
		float x = startpos.x - 1f * (float)num;
		Vector3 position = base.transform.position;
		position.x = x;
		base.transform.position = position;
	}

	/// <summary>
	/// Enables every button, then disables the current character's, so the selected one ignores
	/// hover and click and keeps frame 3.
	/// </summary>
	public virtual void setButton()
	{
		setBTN(startMC, true);
		setBTN(btn1, true);
		setBTN(btn2, true);
		setBTN(btn3, true);
		if (globalParam.characterType == 1)
		{
			setBTN(btn1, false);
			btn1.gotoAndStop(3);
		}
		else if (globalParam.characterType == 2)
		{
			setBTN(btn2, false);
			btn2.gotoAndStop(3);
		}
		else
		{
			setBTN(btn3, false);
			btn3.gotoAndStop(3);
		}
		// characterType must be 1 to 3 here, or the array lookup in moveBar throws.
		moveBar(globalParam.characterType);
	}

	/// <summary>
	/// Switches the start button into callback mode; it takes effect only if called before start is
	/// clicked.
	/// </summary>
	public virtual void setMode(ICallable callFunc)
	{
		callBackFunc = callFunc;
		SelectFLG = true;
	}

	public virtual void setBTN(pumpkin.display.MovieClip btn, object flg)
	{
		// flg is converted with Boo's RuntimeServices.ToBool, so any value Boo treats as true
		// enables the button.
		if (RuntimeServices.ToBool(flg))
		{
			btn.buttonMode = true;
			btn.addEventListener(pumpkin.events.MouseEvent.CLICK, onPlayClick);
			btn.addEventListener(pumpkin.events.MouseEvent.MOUSE_ENTER, onButtonMouseEnter);
			btn.addEventListener(pumpkin.events.MouseEvent.MOUSE_LEAVE, onButtonMouseLeave);
		}
		else
		{
			btn.buttonMode = false;
			btn.removeEventListener(pumpkin.events.MouseEvent.CLICK, onPlayClick);
			btn.removeEventListener(pumpkin.events.MouseEvent.MOUSE_ENTER, onButtonMouseEnter);
			btn.removeEventListener(pumpkin.events.MouseEvent.MOUSE_LEAVE, onButtonMouseLeave);
		}
	}

	public virtual void onButtonMouseEnter(pumpkin.events.CEvent e)
	{
		pumpkin.display.MovieClip movieClip = e.currentTarget as pumpkin.display.MovieClip;
		movieClip.gotoAndStop(2);
		// Tweens already running on the clip are cleared first so the grow does not fight an intro
		// or leave tween.
		pumpkin.tweener.Tweener.removeTweens(movieClip);
		Hash enterTween = new Hash();
		enterTween.Add("time", 0.3f);
		enterTween.Add("scaleX", 1.2f);
		enterTween.Add("scaleY", 1.2f);
		enterTween.Add("transition", "easeOutBack");
		pumpkin.tweener.Tweener.addTween(movieClip, enterTween);
	}

	public virtual void onButtonMouseLeave(pumpkin.events.CEvent e)
	{
		pumpkin.display.MovieClip movieClip = e.currentTarget as pumpkin.display.MovieClip;
		movieClip.gotoAndStop(1);
		// Clearing first stops a half-finished grow from overriding the return to scale 1.
		pumpkin.tweener.Tweener.removeTweens(movieClip);
		Hash leaveTween = new Hash();
		leaveTween.Add("time", 0.2f);
		leaveTween.Add("scaleX", 1);
		leaveTween.Add("scaleY", 1);
		leaveTween.Add("transition", "easeInBack");
		pumpkin.tweener.Tweener.addTween(movieClip, leaveTween);
	}

	public virtual void onPlayClick(pumpkin.events.CEvent e)
	{
		pumpkin.display.MovieClip movieClip = e.currentTarget as pumpkin.display.MovieClip;
		// Start is recognised by its instance name; every other clip using this handler is treated
		// as a character button.
		if (movieClip.name == "startMC")
		{
			// defaultID holds the character last shown by moveInfoPanel.
			globalParam.characterType = defaultID;
			globalParam.playButtonSound(1);
			if (SelectFLG)
			{
				// Callback mode hands control back, removes this UI from the stage and destroys
				// this object, so nothing here runs afterwards.
				callBackFunc.Call(new object[0]);
				stage.removeChild(screen);
				UnityEngine.Object.Destroy(base.gameObject);
				return;
			}
			globalParam.sceneNum = 1;
			Application.LoadLevel("preloader");
			return;
		}
		globalParam.playButtonSound(3);
		// Resets all three buttons to idle and enabled, then disables only the clicked one, so
		// exactly one stays selected.
		btn1.gotoAndStop(1);
		btn2.gotoAndStop(1);
		btn3.gotoAndStop(1);
		setBTN(btn1, true);
		setBTN(btn2, true);
		setBTN(btn3, true);
		setBTN(movieClip, false);
		movieClip.gotoAndStop(3);
		pumpkin.tweener.Tweener.removeTweens(movieClip);
		pumpkin.tweener.Tweener.removeTweens(infoUI);
		pumpkin.tweener.Tweener.removeTweens(startMC);
		// The clicked button may still be at 1.2 from hovering; this shrinks it back.
		Hash resetTween = new Hash();
		resetTween.Add("time", 0.2f);
		resetTween.Add("scaleX", 1);
		resetTween.Add("scaleY", 1);
		resetTween.Add("transition", "easeInBack");
		pumpkin.tweener.Tweener.addTween(movieClip, resetTween);
		// Start and the info panel stay hidden during the slide and return in moveInfoPanel.
		startMC.scaleX = 0f;
		startMC.scaleY = 0f;
		infoUI.x = -700f;
		int n = RuntimeServices.UnboxInt32(movieClip.userData);
		Hash moveTween = new Hash();
		moveTween.Add("x", startpos.x - 1f * (float)n);
		moveTween.Add("time", 1.3f);
		moveTween.Add("transition", "easeInOutExpo");
		// iTween calls moveInfoPanel by name with n once the 1.3 s move ends.
		moveTween.Add("oncomplete", "moveInfoPanel");
		moveTween.Add("oncompleteparams", n);
		iTween.MoveTo(base.gameObject, moveTween);
	}

	/// <summary>
	/// Maps the offset back to a character: 0 gives 1, 4 gives 3, and any other value gives 2.
	/// </summary>
	public virtual void moveInfoPanel(int s)
	{
		defaultID = 2;
		if (s == 0)
		{
			defaultID = 1;
		}
		else if (s == 4)
		{
			defaultID = 3;
		}
		startMC.scaleX = 0f;
		startMC.scaleY = 0f;
		pumpkin.tweener.Tweener.removeTweens(startMC);
		// Start pops back in 1 s after the slide ends, with alpha following 0.1 s later.
		Hash startScaleTween = new Hash();
		startScaleTween.Add("delay", 1);
		startScaleTween.Add("time", 0.4f);
		startScaleTween.Add("scaleX", 1);
		startScaleTween.Add("scaleY", 1);
		startScaleTween.Add("transition", "easeOutBack");
		pumpkin.tweener.Tweener.addTween(startMC, startScaleTween);
		Hash startAlphaTween = new Hash();
		startAlphaTween.Add("delay", 1.1f);
		startAlphaTween.Add("time", 0.1f);
		startAlphaTween.Add("alpha", 1);
		startAlphaTween.Add("transition", "easeOutCubic");
		pumpkin.tweener.Tweener.addTween(startMC, startAlphaTween);
		infoUI.gotoAndStop(defaultID);
		// The panel jumps to the right edge at 960 and slides in to 399.
		infoUI.x = 960f;
		pumpkin.tweener.Tweener.removeTweens(infoUI);
		Hash infoTween = new Hash();
		infoTween.Add("time", 0.3f);
		infoTween.Add("x", 399);
		infoTween.Add("transition", "easeOutQuint");
		pumpkin.tweener.Tweener.addTween(infoUI, infoTween);
		moveBar(defaultID);
	}

	/// <summary>
	/// Cancels running bar tweens and zeroes the bars before regrowing them, so each new selection
	/// restarts the animation; id must be 1 to 3.
	/// </summary>
	public virtual void moveBar(int id)
	{
		pumpkin.tweener.Tweener.removeTweens(bar1MC);
		pumpkin.tweener.Tweener.removeTweens(bar2MC);
		pumpkin.tweener.Tweener.removeTweens(bar3MC);
		bar1MC.scaleX = 0f;
		bar2MC.scaleX = 0f;
		bar3MC.scaleX = 0f;
		Hash bar1Tween = new Hash();
		bar1Tween.Add("time", 1.4f);
		// The bars start at staggered delays of 0.3, 0.5 and 0.7 s.
		bar1Tween.Add("delay", 0.3f);
		bar1Tween.Add("scaleX", characterData1[id - 1]);
		bar1Tween.Add("transition", "easeOutQuint");
		pumpkin.tweener.Tweener.addTween(bar1MC, bar1Tween);
		Hash bar2Tween = new Hash();
		bar2Tween.Add("time", 1.4f);
		bar2Tween.Add("delay", 0.5f);
		bar2Tween.Add("scaleX", characterData2[id - 1]);
		bar2Tween.Add("transition", "easeOutQuint");
		pumpkin.tweener.Tweener.addTween(bar2MC, bar2Tween);
		Hash bar3Tween = new Hash();
		bar3Tween.Add("time", 1.4f);
		bar3Tween.Add("delay", 0.7f);
		bar3Tween.Add("scaleX", characterData3[id - 1]);
		bar3Tween.Add("transition", "easeOutQuint");
		pumpkin.tweener.Tweener.addTween(bar3MC, bar3Tween);
	}
}
