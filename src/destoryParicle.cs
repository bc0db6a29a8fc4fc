/*
 * Schedules destruction after destroyTime seconds, then stops all three emitters after 1.5
 * seconds, well before the default removal at 5.
 */
using UnityEngine;
using System.Collections;

public class destoryParicle : MonoBehaviour {
	
	public float destroyTime;
	public ParticleEmitter em1;
	public ParticleEmitter em2;
	public ParticleEmitter em3;
	
	public destoryParicle(){
		destroyTime = 5;
	}	
	public IEnumerator Start () {
		Destroy(gameObject , destroyTime);
		yield return new WaitForSeconds (1.5f);
		em1.emit = false;
		em2.emit = false;
		em3.emit = false;
	}

	public void Update () {
	}
}
