/*
 * Waits 120 seconds after Start, then slides objToMove to x 14 over 30 seconds.
 */
using UnityEngine;
using System.Collections;

public class moveGate : MonoBehaviour {
	public GameObject objToMove;
	public IEnumerator Start () {
		yield return new WaitForSeconds (120);
		iTween.MoveTo(objToMove,new Hashtable { {"x", 14}, {"time", 30f}, {"transition", "easeOutExpo"} });		
	}
}
