using System;
using Boo.Lang;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using pumpkin.tweener;

/// <summary>
/// The mission intro shown when a stage starts: the stage number, the label and the stage's goal.
/// Play holds while it shows, and its start button closes it and resumes play.
/// </summary>
[Serializable]
public class bovverInit : EventDispatcher {
	public MovieClip m_container;
	private MovieClip startMC;
	private ICallable _callback;

	public bovverInit(string uri):base(){
		m_container = new MovieClip(uri);
	}
	public virtual MovieClip getContainer(){
		return m_container;
	}
	public virtual void init(string title, string label, string target, ICallable callback){
		_callback = callback;
		m_container.getChildByName<TextField>("txt1").text = title;
		m_container.getChildByName<TextField>("txt2").text = label;
		m_container.getChildByName<TextField>("txt3").text = target;
		startMC = m_container.getChildByName<MovieClip>("startMC");
		startMC.getChildByName<TextField>("txt").text = "START";
		setBTN(startMC);
		// The callback gets false to hold play until the start button is pressed.
		_callback.Call(new object[] { false });
	}
	public virtual void setBTN(MovieClip btn){
		btn.buttonMode = true;
		btn.addEventListener(MouseEvent.CLICK, onPlayClick);
		btn.addEventListener(MouseEvent.MOUSE_ENTER, onButtonMouseEnter);
		btn.addEventListener(MouseEvent.MOUSE_LEAVE, onButtonMouseLeave);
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
		if (mc.name == "startMC"){
			_callback.Call(new object[] { true });
			m_container.parent.removeChild(m_container);
		}
	}
}
