/*
 * Builds and runs the title menu on a display-list stage taken from the overlay camera. A root
 * sprite, scaled to the device, holds a black letterbox rectangle and the menu clip loaded from
 * start_ui.swf. Start plays staggered intro tweens and wires the buttons only when the last one
 * finishes. A click can open a content page over the dimmed letterbox, show the scrolling credits,
 * open the ranking, or reload through the preloader scene. On a first run it instead slides the
 * letterbox across and swaps this menu for the character screen. The contentsOverlay field holds
 * whichever page is open, and closing that page removes it.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang.Runtime;
using pumpkin.display;
using pumpkin.events;
using pumpkin.tweener;
using Sprite = pumpkin.display.Sprite;

[Serializable]
public class bovverScreen : MonoBehaviour
{
	/// <summary>
	/// Display root taken from the overlay camera in Start; screen is added to it here and removed
	/// from it in removeCon.
	/// </summary>
	public Stage stage;
	public Sprite screen;
	public MovieClip menu_bg;
	/// <summary>
	/// The page currently shown over the menu, set by setContents or showCredit and cleared by
	/// oncontentsBackClick.
	/// </summary>
	public MovieClip contentsOverlay;
	public Sprite fade;
	public Sprite letterbox;
	/// <summary>
	/// Scene objects found by tag in Start; removeCon destroys both along with this menu.
	/// </summary>
	public GameObject particleFire;
	public GameObject bgPreb;
	public MovieClip menu_ui;
	/// <summary>
	/// Shared game state that supplies screenRate, the firstTime flag, selectScene and showRank.
	/// </summary>
	public GameManager globalParam;
	public MovieClip btnAbout;
	public MovieClip btnPlay;
	public MovieClip btnHelp;
	public MovieClip btnInfo;
	public MovieClip btnRank;
	public MovieClip logoUI;
	public virtual  void Start()
	{
		globalParam = (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager));
		UnityEngine.GameObject[] subCameras = UnityEngine.GameObject.FindGameObjectsWithTag("subCamera");
		UnityEngine.GameObject[] mainCameras = UnityEngine.GameObject.FindGameObjectsWithTag("MainCamera");
		// Uses the first object tagged subCamera; its overlay camera component supplies the stage
		// that every clip here is drawn on.
		MovieClipOverlayCameraBehaviour overlayCamera = (object)subCameras[0].GetComponent("MovieClipOverlayCameraBehaviour") as MovieClipOverlayCameraBehaviour;
		this.stage = overlayCamera.stage;
		this.screen = new Sprite();
		this.stage.addChild(this.screen);
		this.letterbox = new Sprite();
		// Drawn at 960x640 in the layout units of the screen sprite, which Start scales. It starts
		// invisible and is used as the dim layer behind content pages and as the wipe in moveNext.
		this.letterbox.graphics.drawSolidRectangle(Color.black , 0 , 0 , 960 , 640);
		this.screen.addChild(this.letterbox);
		this.letterbox.alpha = 0;
		this.particleFire = UnityEngine.GameObject.FindGameObjectWithTag("particle");
		this.bgPreb = UnityEngine.GameObject.FindGameObjectWithTag("background");
		// The menu layout comes from the top_ui symbol of start_ui.swf, and the buttons below are
		// found by child name; onPlayClick later compares against those same names.
		this.menu_ui = new MovieClip(bovverStart.resourceRoot + "start_ui.swf:top_ui");
		this.screen.addChild(this.menu_ui);
		this.logoUI = this.menu_ui.getChildByName<MovieClip>("logoMC");
		this.btnAbout = this.menu_ui.getChildByName<MovieClip>("btnAbout");
		this.btnPlay = this.menu_ui.getChildByName<MovieClip>("btnPlay");
		this.btnHelp = this.menu_ui.getChildByName<MovieClip>("btnHelp");
		this.btnInfo = this.menu_ui.getChildByName<MovieClip>("infoMC");
		// All layout is done in fixed units and scaled once here, so a screenRate of 2 draws the
		// 960x640 letterbox as 1920x1280 pixels.
		this.screen.scaleX = this.globalParam.screenRate;
		this.screen.scaleY = this.globalParam.screenRate;
		UnityEngine.Debug.Log("SIZE:::" + this.screen.y);
		// Each intro clip starts at half size and invisible so that the tweens below can pop it
		// in.
		this.btnInfo.scaleX = 0.5f;
		this.btnInfo.scaleY = 0.5f;
		this.btnInfo.alpha = 0;
		this.logoUI.scaleX = 0.5f;
		this.logoUI.scaleY = 0.5f;
		this.logoUI.alpha = 0;
		this.btnPlay.scaleX = 0.5f;
		this.btnPlay.scaleY = 0.5f;
		this.btnPlay.alpha = 0;
		this.btnHelp.scaleX = 0.5f;
		this.btnHelp.scaleY = 0.5f;
		this.btnHelp.alpha = 0;
		this.btnAbout.scaleX = 0.5f;
		this.btnAbout.scaleY = 0.5f;
		this.btnAbout.alpha = 0;
		// Each clip grows to full size over 0.5 s with an overshoot and fades in over 0.1 s,
		// starting 0.1 s after its grow. The logo begins at 1.2 s and its fade ends at 1.4 s,
		// which starts the particles.
		Tweener.addTween(this.logoUI , new Hashtable { { "delay" , 1.2f } , { "time" , 0.5f } , { "scaleX" , 1 } , { "scaleY" , 1 } , { "transition" , "easeOutBack" } });
		Tweener.addTween(this.logoUI , new Hashtable { { "delay" , 1.3f } , { "time" , 0.1f } , { "alpha" , 1 } , { "transition" , "easeOutCubic" } }).OnComplete(new TweenerObj.Callback(this.startParticle));
		Tweener.addTween(this.btnAbout , new Hashtable { { "delay" , 2.1f } , { "time" , 0.5f } , { "scaleX" , 1 } , { "scaleY" , 1 } , { "transition" , "easeOutBack" } });
		Tweener.addTween(this.btnAbout , new Hashtable { { "delay" , 2.2f } , { "time" , 0.1f } , { "alpha" , 1 } , { "transition" , "easeOutCubic" } });
		Tweener.addTween(this.btnPlay , new Hashtable { { "delay" , 2.3f } , { "time" , 0.5f } , { "scaleX" , 1 } , { "scaleY" , 1 } , { "transition" , "easeOutBack" } });
		Tweener.addTween(this.btnPlay , new Hashtable { { "delay" , 2.4f } , { "time" , 0.1f } , { "alpha" , 1 } , { "transition" , "easeOutCubic" } });
		Tweener.addTween(this.btnHelp , new Hashtable { { "delay" , 2.5f } , { "time" , 0.5f } , { "scaleX" , 1 } , { "scaleY" , 1 } , { "transition" , "easeOutBack" } });
		Tweener.addTween(this.btnHelp , new Hashtable { { "delay" , 2.6f } , { "time" , 0.1f } , { "alpha" , 1 } , { "transition" , "easeOutCubic" } });
		// Info comes last: its fade ends at 3.8 + 0.1 = 3.9 s, and only then does setButton make
		// the menu clickable, so no click can arrive during the intro.
		Tweener.addTween(this.btnInfo , new Hashtable { { "delay" , 3.7f } , { "time" , 0.5f } , { "scaleX" , 1 } , { "scaleY" , 1 } , { "transition" , "easeOutBack" } });
		Tweener.addTween(this.btnInfo , new Hashtable { { "delay" , 3.8f } , { "time" , 0.1f } , { "alpha" , 1 } , { "transition" , "easeOutCubic" } }).OnComplete(new TweenerObj.Callback(this.setButton));
	}
	public virtual  void setButton()
	{
		// Passing false routes these four buttons to onPlayClick instead of the link handler.
		this.setBTN(this.btnPlay , false);
		this.setBTN(this.btnHelp , false);
		this.setBTN(this.btnAbout , false);
		this.setBTN(this.btnInfo , false);
	}
	public virtual  void startParticle()
	{
		// Shows the fire particle renderer and starts playback; this is called from the logo's
		// fade-in completion.
		this.particleFire.renderer.enabled = true;
		((ParticleSystem)this.particleFire.GetComponent(typeof(ParticleSystem))).Play();
	}
	public virtual  void setBTN(MovieClip btn , bool flg)
	{
		// flg true sends clicks to onCallURL for the credit links, and false sends them to
		// onPlayClick for menu pages; both kinds also get the hover scaling.
		btn.buttonMode = true;
		// Children are left out of hit testing, so the button reacts as one unit and currentTarget
		// is the named clip that the click handlers compare.
		btn.mouseChildrenEnabled = false;
		btn.mouseEnabled = true;
		if (flg)
		{
			((EventDispatcher)btn).addEventListener(MouseEvent.CLICK , new EventDispatcher.EventCallback(this.onCallURL));
		}
		else
		{
			((EventDispatcher)btn).addEventListener(MouseEvent.CLICK , new EventDispatcher.EventCallback(this.onPlayClick));
		}
		((EventDispatcher)btn).addEventListener(MouseEvent.MOUSE_ENTER , new EventDispatcher.EventCallback(this.onButtonMouseEnter));
		((EventDispatcher)btn).addEventListener(MouseEvent.MOUSE_LEAVE , new EventDispatcher.EventCallback(this.onButtonMouseLeave));
	}
	public virtual  void onButtonMouseEnter(CEvent e)
	{
		MovieClip clip = e.currentTarget as MovieClip;
		UnityEngine.Debug.Log("SNAME:::" + clip.name);
		// Tweens already on the clip, including an unfinished intro tween, are cleared first so
		// they do not fight the hover grow to 1.3x.
		Tweener.removeTweens(clip);
		Tweener.addTween(clip , new Hashtable { { "time" , 0.3f } , { "scaleX" , 1.3f } , { "scaleY" , 1.3f } , { "transition" , "easeOutBack" } });
	}
	public virtual  void onButtonMouseLeave(CEvent e)
	{
		MovieClip clip = e.currentTarget as MovieClip;
		// Clearing first cancels a hover grow that is still running before the shrink back to
		// normal size.
		Tweener.removeTweens(clip);
		Tweener.addTween(clip , new Hashtable { { "time" , 0.2f } , { "scaleX" , 1 } , { "scaleY" , 1 } , { "transition" , "easeInBack" } });
	}
	public virtual  void onPlayClick(CEvent e)
	{
		MovieClip clip = e.currentTarget as MovieClip;
		// A click also restores the hover scale before the menu is left.
		Tweener.removeTweens(clip);
		Tweener.addTween(clip , new Hashtable { { "time" , 0.2f } , { "scaleX" , 1 } , { "scaleY" , 1 } , { "transition" , "easeInBack" } });
		// The page name defaults to character_ui, which the play button and any unlisted name get.
		// The other names map to a page; for example, btnHelp gives help_ui, which setContents
		// loads as start_ui.swf:help_ui.
		string _url = "character_ui";
		// Ads are hidden on any menu click, and oncontentsBackClick shows them again.
		AdvertisementHandler.HideAds();
		if (clip.name == "btnHelp")
		{
			_url = "help_ui";
		}
		else
		{
			if (clip.name == "btnAbout")
			{
				_url = "about_ui";
			}
			else
			{
				if (clip.name == "rankMC")
				{
					_url = "rank";
				}
				else
				{
					if (clip.name == "infoMC")
					{
						_url = "info";
					}
				}
			}
		}
		if (_url == "character_ui")
		{
			// On a first run the menu slides away in place to the character screen. Otherwise
			// selectScene is set on the shared GameManager and the preloader scene is loaded.
			if (this.globalParam.firstTime)
			{
				this.moveNext();
			}
			else
			{
				this.globalParam.selectScene = true;
				Application.LoadLevel("preloader");
			}
		}
		else
		{
			if (_url == "info")
			{
				this.showCredit();
			}
			else
			{
				if (_url == "rank")
				{
					this.globalParam.showRank();
				}
				else
				{
					// help_ui and about_ui reach this branch and are opened as pages over the
					// letterbox.
					this.setContents(_url);
				}
			}
		}
	}
	public virtual  void onCallURL(CEvent e)
	{
		MovieClip clip = e.currentTarget as MovieClip;
		// Maps a credit clip's name to an external page and opens it; names not listed here do
		// nothing.
		if (clip.name == "btn1MC")
		{
			Application.OpenURL("http://www.label-one.example/");
		}
		else
		{
			if (clip.name == "btn2MC")
			{
				Application.OpenURL("http://www.label-two.example/");
			}
			else
			{
				if (clip.name == "btn3MC")
				{
					Application.OpenURL("http://www.label-three.example/");
				}
				else
				{
					if (clip.name == "btn4MC")
					{
						Application.OpenURL("http://www.label-four.example/");
					}
					else
					{
						if (clip.name == "btn5MC")
						{
							Application.OpenURL("http://www.studio.example/bovverboys/freesound/");
						}
						else
						{
							if (clip.name == "twMC")
							{
								Application.OpenURL("http://twitter.com/bovverboysDead");
							}
							else
							{
								if (clip.name == "fMC")
								{
									Application.OpenURL("http://www.facebook.com/BovverBoysOfTheDead");
								}
								else
								{
									if (clip.name == "supportMC")
									{
										Application.OpenURL("http://www.studio.example/bovverboys/support/");
									}
									else
									{
										if (clip.name == "logoMC")
										{
											Application.OpenURL("http://www.studio.example/");
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	public virtual  void showCredit()
	{
		UnityEngine.Debug.Log("SHOW CREDIT");
		// Built from the credit_ui symbol. Unlike setContents, it does not use the letterbox but
		// draws its own black 960x640 backing.
		this.contentsOverlay = new MovieClip(bovverStart.resourceRoot + "start_ui.swf:credit_ui");
		this.screen.addChild(this.contentsOverlay);
		MovieClip closeButton = this.contentsOverlay.getChildByName<MovieClip>("btnClose");
		((EventDispatcher)closeButton).addEventListener(MouseEvent.CLICK , new EventDispatcher.EventCallback(ev => this.oncontentsBackClick((MouseEvent)ev)));
		MovieClip credit = this.contentsOverlay.getChildByName<MovieClip>("creditMC");
		MovieClip button1 = credit.getChildByName<MovieClip>("btn1MC");
		MovieClip button2 = credit.getChildByName<MovieClip>("btn2MC");
		MovieClip button3 = credit.getChildByName<MovieClip>("btn3MC");
		MovieClip button4 = credit.getChildByName<MovieClip>("btn4MC");
		MovieClip button5 = credit.getChildByName<MovieClip>("btn5MC");
		MovieClip facebookButton = credit.getChildByName<MovieClip>("fMC");
		MovieClip twitterButton = credit.getChildByName<MovieClip>("twMC");
		MovieClip logoButton = credit.getChildByName<MovieClip>("logoMC");
		MovieClip supportButton = credit.getChildByName<MovieClip>("supportMC");
		Sprite background = new Sprite();
		background.graphics.drawSolidRectangle(Color.black , 0 , 0 , 960 , 640);
		this.contentsOverlay.addChild(background);
		// Index 0 puts the backing behind every child of the credit symbol.
		this.contentsOverlay.setChildIndex(background , 0);
		this.contentsOverlay.alpha = 0;
		Tweener.addTween(this.contentsOverlay , new Hashtable { { "delay" , 0.1f } , { "time" , 0.4f } , { "alpha" , 1 } , { "transition" , "easeOutQuint" } });
		// The credit roll waits until the 0.5 s fade-in window has passed, then scrolls at a
		// constant speed to y = -590 over 15 s.
		Tweener.addTween(credit , new Hashtable { { "delay" , 0.5f } , { "time" , 15f } , { "y" , -590 } , { "transition" , "linear" } });
		// Each credit link uses flg true, so its click goes to onCallURL and is matched by clip
		// name.
		this.setBTN(button1 , true);
		this.setBTN(button2 , true);
		this.setBTN(button3 , true);
		this.setBTN(button4 , true);
		this.setBTN(button5 , true);
		this.setBTN(logoButton , true);
		this.setBTN(facebookButton , true);
		this.setBTN(twitterButton , true);
		this.setBTN(supportButton , true);
	}
	public virtual  void moveNext()
	{
		// Raised above everything and made opaque so the slide covers the whole menu. It starts
		// off the right edge, in the screen's 640-high units.
		this.screen.setChildIndex(this.letterbox , (this.screen.numChildren - 1));
		this.letterbox.alpha = 1;
		// Screen.width divided by the scale gives the right edge in layout units. For example,
		// 1440 pixels at screenRate 1.5 puts the letterbox at x 960, just off screen, before it
		// slides to 0 in 0.2 s.
		this.letterbox.x = Screen.width / this.globalParam.screenRate;
		// removeCon runs only once the letterbox fully covers the menu, so the swap stays hidden.
		Tweener.addTween(this.letterbox , new Hashtable { { "time" , 0.2f } , { "x" , 0 } , { "transition" , "easeOutQuint" } }).OnComplete(new TweenerObj.Callback(this.removeCon));
	}
	public virtual  void removeCon()
	{
		// Teardown runs in this order: detach the menu, then the root sprite from the stage, then
		// destroy this object and the tagged particle and background objects, then create the
		// character screen. Unity defers Destroy to the end of the frame, so the Instantiate call
		// still runs.
		this.screen.removeChild(this.menu_ui);
		this.menu_ui = null;
		this.stage.removeChild(this.screen);
		this.screen = null;
		UnityEngine.Object.Destroy(this.gameObject);
		UnityEngine.Object.Destroy(this.particleFire);
		UnityEngine.Object.Destroy(this.bgPreb);
		UnityEngine.Object.Instantiate(bovverStart.instance.CharacterScreen);
	}
	public virtual  void setContents(string n)
	{
		// n names a symbol in start_ui.swf; the page is added after the letterbox, so it draws
		// above it.
		this.contentsOverlay = new MovieClip(bovverStart.resourceRoot + "start_ui.swf:" + n);
		this.screen.addChild(this.contentsOverlay);
		this.contentsOverlay.alpha = 0;
		Tweener.addTween(this.contentsOverlay , new Hashtable { { "time" , 0.4f } , { "alpha" , 1 } , { "transition" , "easeOutQuint" } });
		// The page and the letterbox fade to full opacity together over 0.4 s, and the opaque
		// black letterbox hides the menu behind the page.
		Tweener.addTween(this.letterbox , new Hashtable { { "time" , 0.4f } , { "alpha" , 1 } , { "transition" , "easeOutQuint" } });
		MovieClip closeButton = this.contentsOverlay.getChildByName<MovieClip>("btnClose");
		MovieClip background = this.contentsOverlay.getChildByName<MovieClip>("bgMC");
		((EventDispatcher)closeButton).addEventListener(MouseEvent.CLICK , new EventDispatcher.EventCallback(ev => this.oncontentsBackClick((MouseEvent)ev)));
		UnityEngine.Debug.Log("SCALE::::" + background.y);
	}
	public virtual  void oncontentsBackClick(MouseEvent e)
	{
		// Restores the ads that onPlayClick hid.
		AdvertisementHandler.ShowAds();
		if ((RuntimeServices.EqualityOperator(this.letterbox , null) != true))
		{
			// The letterbox is hidden at once rather than faded, so the menu reappears on the same
			// frame the page is removed.
			this.letterbox.alpha = 0;
		}
		this.screen.removeChild(this.contentsOverlay);
		this.contentsOverlay = null;
	}
	public bovverScreen()
	{
	}
}
