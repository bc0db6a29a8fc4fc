/*
 * Keeps the particle emitter off until the sixth Update, counting frames rather than seconds.
 */
using UnityEngine;

public class delayStart : MonoBehaviour {

	private int timer;
	public void Start () {
	 	particleEmitter.emit = false;	// surpriseEffectをはじめ実行させないように
	}

	public void Update () {
	
		timer ++;
		if(timer >5){
			particleEmitter.emit = true;
		}	
	}
}
