/*
 * Toggles the renderer every 0.1 seconds: the endless coroutine flips displayGameObject, and
 * Update hides the renderer while that flag is true.
 */
using UnityEngine;
using System.Collections;

public class blink : MonoBehaviour {

	public void Start () {
		StartCoroutine("BlinkGameObject");
	}
	public IEnumerator BlinkGameObject () {
		while (true) {
			displayGameObject = true;
			yield return new WaitForSeconds (0.1f);
			displayGameObject = false;
			yield return new WaitForSeconds (0.1f);
		}
	}
	
	private bool displayGameObject;
	public void Update () {
		if(displayGameObject == true){
			renderer.enabled = false;		
		}else{
			renderer.enabled = true;
		}	
	}
}
