using System;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

/// <summary>
/// The stage-failed screen: the same kills and time as the complete screen, then a retry of the
/// stage or the stage select, through the preloader.
/// </summary>
[Serializable]
public class bovverFail : bovverComplete {
	public bovverFail(string uri):base(uri){
	}
	protected override void setPlayButton(){
		MovieClip retryMC = m_container.getChildByName<MovieClip>("retryMC");
		retryMC.getChildByName<TextField>("txt").text = "RETRY";
		setBTN(retryMC);
	}
	public override void onPlayClick(CEvent e){
		var mc = e.currentTarget as MovieClip;
		_global.playButtonSound(1);
		// Health is refilled on leaving, so the next stage does not start dead.
		_global.health = _global.maxHealth;
		if (mc.name == "selectMC")
			_global.selectScene = true;
		Application.LoadLevel("preloader");
	}
}
