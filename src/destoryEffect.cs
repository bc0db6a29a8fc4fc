/*
 * Destroys its object destroyTime seconds after Start, five unless set otherwise.
 */
using UnityEngine;

public class destoryEffect : MonoBehaviour {

	public float destroyTime;
	public destoryEffect(){
		destroyTime = 5;
	}
	public void Start () {
		Destroy(gameObject , destroyTime);
	}
	public void Update () {	
	}
}
