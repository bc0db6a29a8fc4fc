using System;
using Boo.Lang;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using pumpkin.tweener;
using UnityEngine;

/// <summary>
/// The stage-complete screen: the kills and the time, then the next stage or the stage select,
/// both through the preloader once the progress is saved.
/// </summary>
[Serializable]
public class bovverComplete : EventDispatcher {
	public MovieClip m_container;
	protected GameManager _global;

	public bovverComplete(string uri):base(){
		m_container = new MovieClip(uri);
	}
	public virtual MovieClip getContainer(){
		return m_container;
	}
	public virtual void init(string kills, string time, GameManager global){
		_global = global;
		m_container.getChildByName<TextField>("txt1").text = kills;
		m_container.getChildByName<TextField>("txt2").text = time;
		MovieClip selectMC = m_container.getChildByName<MovieClip>("selectMC");
		selectMC.getChildByName<TextField>("txt").text = "STAGE SELECT";
		setBTN(selectMC);
		setPlayButton();
	}
	/// <summary>The button that plays on: the next stage here.</summary>
	protected virtual void setPlayButton(){
		MovieClip nextMC = m_container.getChildByName<MovieClip>("nextMC");
		nextMC.getChildByName<TextField>("txt").text = "NEXT";
		// Stage 9 is the last one, so it has no next stage.
		if (_global.sceneNum < 9)
			setBTN(nextMC);
		else
			nextMC.visible = false;
	}
	public virtual void setBTN(MovieClip btn){
		btn.buttonMode = true;
		btn.addEventListener(pumpkin.events.MouseEvent.CLICK, onPlayClick);
		btn.addEventListener(pumpkin.events.MouseEvent.MOUSE_ENTER, onButtonMouseEnter);
		btn.addEventListener(pumpkin.events.MouseEvent.MOUSE_LEAVE, onButtonMouseLeave);
	}
	public virtual void onButtonMouseEnter(CEvent e){
		var mc = e.currentTarget as MovieClip;
		Tweener.removeTweens(mc);
		Tweener.addTween(mc, new Hash { {"time", 0.15f}, {"scaleX", 1.3f}, {"scaleY", 1.3f}, {"transition", "easeOutBack"} });
	}
	public virtual void onButtonMouseLeave(CEvent e){
		var mc = e.currentTarget as MovieClip;
		Tweener.removeTweens(mc);
		Tweener.addTween(mc, new Hash { {"time", 0.1f}, {"scaleX", 1}, {"scaleY", 1}, {"transition", "easeInBack"} });
	}
	public virtual void onPlayClick(CEvent e){
		var mc = e.currentTarget as MovieClip;
		_global.playButtonSound(1);
		if (mc.name == "nextMC")
			_global.sceneNum = _global.sceneNum + 1;
		else if (mc.name == "selectMC")
			_global.selectScene = true;
		_global.setBasicData();
		Application.LoadLevel("preloader");
	}
}
