/*
 * Builds a pause menu from a named clip and sends every button click through one handler,
 * onPlayClick, which branches on the clicked clip's name. init must run before any click can
 * arrive: it looks up the child clips, sets the sound toggles' frames from the GameManager flags
 * and wires the listeners. Help and credit panels are loaded into the shared contentsOverlay field
 * and removed again by oncontentsBackClick. Resume saves state, reports true through the callback
 * and detaches the menu from its parent. Ads are shown in init and when a panel closes, and hidden
 * at the start of every click onPlayClick handles.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using pumpkin.display;
using pumpkin.tweener;
using pumpkin.events;
using pumpkin.text;

[Serializable]
public class bovverPause : EventDispatcher
{
	/// <summary>
	/// Root clip loaded from the uri; the buttons are found among its children by name, and panels
	/// are added to it.
	/// </summary>
	public MovieClip m_container;
	public MovieClip resumeMC;
	public MovieClip helpMC;
	public MovieClip creditMC;
	public MovieClip bgmMC;
	public MovieClip effectMC;
	public GameManager globalParam;
	/// <summary>
	/// Panel currently shown; set by setContents or showCredit and cleared to null by
	/// oncontentsBackClick.
	/// </summary>
	public MovieClip contentsOverlay;
	public ICallable Callback;
	public AudioSource bgmAudio;
	public AudioSource effectAudio;
	
	public bovverPause(string uri)
	{
		m_container = (new MovieClip(uri));
	}
	
	public virtual MovieClip getContainer()
	{
		return m_container;
	}
	
	public virtual void init(ICallable _callback, GameManager _globalParam, AudioSource _bgmAudio, AudioSource _effectAudio)
	{
		Callback = _callback;
		globalParam = _globalParam;
		bgmAudio = _bgmAudio;
		effectAudio = _effectAudio;
		resumeMC = (m_container.getChildByName("resumeMC") as MovieClip);
		helpMC = (m_container.getChildByName("helpMC") as MovieClip);
		creditMC = (m_container.getChildByName("creditMC") as MovieClip);
		bgmMC = (m_container.getChildByName("bgmMC") as MovieClip);
		effectMC = (m_container.getChildByName("effectMC") as MovieClip);
		// Frame 1 shows a flag of 1 and frame 2 a flag of 0, the same pairing onPlayClick uses
		// when toggling.
		effectMC.gotoAndStop(1);
		bgmMC.gotoAndStop(1);
		if (globalParam.effectFLG == 0) 
		{
			effectMC.gotoAndStop(2);
		}
		if (globalParam.BGMFLG == 0) 
		{
			bgmMC.gotoAndStop(2);
		}
		// Each labelled button needs a child text field named txt, whose text is set here.
		pumpkin.text.TextField resumeBG = resumeMC.getChildByName("txt") as pumpkin.text.TextField;
		pumpkin.text.TextField helpBG = helpMC.getChildByName("txt") as pumpkin.text.TextField;
		pumpkin.text.TextField creditBG = creditMC.getChildByName("txt") as pumpkin.text.TextField;
		
		resumeBG.text = "RESUME";
		helpBG.text = "HELP";
		creditBG.text = "CREDIT";
		setBTN(resumeMC);
		setBTN(helpMC);
		setBTN(creditMC);
		// The two sound toggles get click handling only, without the hover scaling that setBTN
		// adds.
		effectMC.buttonMode = true;
		effectMC.addEventListener(MouseEvent.CLICK, onPlayClick);
		
		AdvertisementHandler.ShowAds();
		
		bgmMC.buttonMode = true;
		bgmMC.addEventListener(MouseEvent.CLICK, onPlayClick);
	}
	
	/// <summary>
	/// Makes a clip clickable and adds hover scaling. Every click goes to onPlayClick, which acts
	/// on the clip's name, so a clip whose name is not listed there only hides ads when clicked.
	/// </summary>
	public virtual void setBTN(MovieClip btn)
	{
		btn.buttonMode = true;
		btn.addEventListener(MouseEvent.CLICK, onPlayClick);
		btn.addEventListener(MouseEvent.MOUSE_ENTER, onButtonMouseEnter);
		btn.addEventListener(MouseEvent.MOUSE_LEAVE, onButtonMouseLeave);
	}
	
	public virtual void onButtonMouseEnter(CEvent e)
	{
		MovieClip mc = (e.currentTarget as MovieClip);
		// Removing any running tween first keeps the enter and leave tweens from overlapping on
		// one clip; entering grows the clip to 130% in 0.15 s.
		Tweener.removeTweens(mc);
		MovieClip scopeTargetMc = mc;
		Hash hash = new Hash();
		hash.Add("time", 0.15f);
		hash.Add("scaleX", 1.3f);
		hash.Add("scaleY", 1.3f);
		hash.Add("transition", "easeOutBack");
		Tweener.addTween(scopeTargetMc, hash);
	}
	
	public virtual void onButtonMouseLeave(CEvent e)
	{
		MovieClip mc = (e.currentTarget as MovieClip);
		// Returns the clip to scale 1 in 0.1 s.
		Tweener.removeTweens(mc);
		MovieClip scopeTargetMc = mc;
		Hash hash = new Hash();
		hash.Add("time", 0.1f);
		hash.Add("scaleX", 1);
		hash.Add("scaleY", 1);
		hash.Add("transition", "easeInBack");
		Tweener.addTween(scopeTargetMc, hash);
	}
	
	/// <summary>
	/// One handler serves the pause buttons, the sound toggles and the credit panel links, told
	/// apart only by the clicked clip's name.
	/// </summary>
	public virtual void onPlayClick(CEvent e)
	{
		MovieClip target = (e.currentTarget as MovieClip);
		
		// Runs on every click, including links and sound toggles.
		AdvertisementHandler.HideAds();
		
		if (target.name == "resumeMC") 
		{
			// Saves state, then reports true to the callback, then detaches the menu from its
			// parent, which must be a Sprite.
			globalParam.saveCurrent();
			Callback.Call(new object[]{true});
			pumpkin.display.Sprite bg = (m_container.parent as pumpkin.display.Sprite);
			bg.removeChild(m_container);
			
		}
		else if (target.name == "helpMC") 
		{
			setContents("help_ui");
		}
		else if (target.name == "creditMC") 
		{
			showCredit();
		}
		else if (target.name == "effectMC") 
		{
			// Toggles effectFLG between 0 and 1 and shows the matching frame; unlike the BGM
			// toggle, it changes no volume.
			if (globalParam.effectFLG == 0) 
			{
				globalParam.effectFLG = 1;
				target.gotoAndStop(1);
			}
			else
			{
				globalParam.effectFLG = 0;
				target.gotoAndStop(2);
			}
		}
		else if (target.name == "btn1MC") 
		{
			// The credit panel's link buttons open external pages.
			Application.OpenURL("http://partner-a.example/");
		}
		else if (target.name == "btn2MC") 
		{
			Application.OpenURL("http://www.partner-b.example/");
		}
		else if (target.name == "btn3MC") 
		{
			Application.OpenURL("http://www.partner-c.example/");
		}
		else if (target.name == "btn4MC") 
		{
			Application.OpenURL("http://www.partner-d.example/");
		}
		else if (target.name == "btn5MC") 
		{
			Application.OpenURL("http://www.studio.example/bovverboys/freesound/");
		}
		else if (target.name == "twMC") 
		{
			Application.OpenURL("http://twitter.com/example_account");
		}
		else if (target.name == "fMC") 
		{
			Application.OpenURL("http://www.facebook.com/ExamplePage");
		}
		else if (target.name == "supportMC") 
		{
			Application.OpenURL("http://www.studio.example/bovverboys/support/");
		}
		else if (target.name == "logoMC") 
		{
			Application.OpenURL("http://www.studio.example/");
		}
		else if (target.name == "bgmMC") 
		{
			// The BGM toggle drives both audio sources: turning it on sets each volume to 0.3,
			// turning it off sets each to 0, so it also silences effects whatever effectFLG holds.
			if (globalParam.BGMFLG == 0) 
			{
				effectAudio.volume = 0.3f;
				bgmAudio.volume = 0.3f;
				globalParam.BGMFLG = 1;
				target.gotoAndStop(1);
			}
			else
			{
				effectAudio.volume = 0;
				bgmAudio.volume = 0;
				globalParam.BGMFLG = 0;
				target.gotoAndStop(2);
			}
		}
	}
	
	/// <summary>
	/// Loads the credit panel, puts a black 960 by 640 backing behind it, fades it in, scrolls its
	/// credit clip upward, then wires the link buttons to onPlayClick through setBTN.
	/// </summary>
	public virtual void showCredit()
	{
		Debug.Log("SHOW CREDIT");
		contentsOverlay = (new MovieClip((bovverStart.resourceRoot + "start_ui.swf:credit_ui")));
		m_container.addChild(contentsOverlay);
		MovieClip contents = (contentsOverlay.getChildByName("btnClose") as MovieClip);
		contents.addEventListener(MouseEvent.CLICK, ev => oncontentsBackClick((MouseEvent)ev));
		MovieClip contentC = (contentsOverlay.getChildByName("creditMC") as MovieClip);
		MovieClip btn1 = (contentC.getChildByName("btn1MC") as MovieClip);
		MovieClip btn2 = (contentC.getChildByName("btn2MC") as MovieClip);
		MovieClip btn3 = (contentC.getChildByName("btn3MC") as MovieClip);
		MovieClip btn4 = (contentC.getChildByName("btn4MC") as MovieClip);
		MovieClip btn5 = (contentC.getChildByName("btn5MC") as MovieClip);
		MovieClip fb = (contentC.getChildByName("fMC") as MovieClip);
		MovieClip tw = (contentC.getChildByName("twMC") as MovieClip);
		MovieClip logo = (contentC.getChildByName("logoMC") as MovieClip);
		MovieClip support = (contentC.getChildByName("supportMC") as MovieClip);
		//background
		pumpkin.display.Sprite bg = new pumpkin.display.Sprite();
		bg.graphics.drawSolidRectangle(Color.black, 0, 0, 960, 640);
		contentsOverlay.addChild(bg);
		// Index 0 places the backing beneath the panel's other children.
		contentsOverlay.setChildIndex(bg, 0);
		
		// The panel fades in over 0.4 s after a 0.1 s delay; the credits start moving at 0.5 s and
		// take 15 s to reach y = -590 at constant speed.
		contentsOverlay.alpha = 0;
		MovieClip scopeTargetMc = contentsOverlay;
		Hash hash = new Hash();
		hash.Add("delay", 0.1f);
		hash.Add("time", 0.4f);
		hash.Add("alpha", 1);
		hash.Add("transition", "easeOutQuint");
		Tweener.addTween(scopeTargetMc, hash);
		MovieClip scopeTargetMc2 = contentC;
		Hash hash2 = new Hash();
		hash2.Add("delay", 0.5f);
		hash2.Add("time", 15f);
		hash2.Add("y", -590);
		hash2.Add("transition", "linear");
		Tweener.addTween(scopeTargetMc2, hash2);
		setBTN(btn1);
		setBTN(btn2);
		setBTN(btn3);
		setBTN(btn4);
		setBTN(btn5);
		setBTN(logo);
		setBTN(fb);
		setBTN(tw);
		setBTN(support);
	}
	
	/// <summary>
	/// Loads the named symbol from the same library as the credit panel and fades it in over 0.4 s;
	/// the symbol must contain a child named btnClose.
	/// </summary>
	public virtual void setContents(string n)
	{
		contentsOverlay = (new MovieClip(bovverStart.resourceRoot + "start_ui.swf:" + n));
		m_container.addChild(contentsOverlay);
		contentsOverlay.alpha = 0;
		MovieClip scopeTargetMc = contentsOverlay;
		Hash hash = new Hash();
		hash.Add("time", 0.4f);
		hash.Add("alpha", 1);
		hash.Add("transition", "easeOutQuint");
		Tweener.addTween(scopeTargetMc, hash);
		MovieClip contents = (contentsOverlay.getChildByName("btnClose") as MovieClip);
		contents.addEventListener(MouseEvent.CLICK, ev => oncontentsBackClick((MouseEvent)ev));
	}
	
	/// <summary>
	/// Closes whichever panel contentsOverlay holds and shows ads again; that panel must still be a
	/// child of m_container.
	/// </summary>
	public virtual void oncontentsBackClick(MouseEvent e)
	{
		AdvertisementHandler.ShowAds();
		m_container.removeChild(contentsOverlay);
		contentsOverlay = null;
	}
}
