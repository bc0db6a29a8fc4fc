/*
 * Spins a pickup about its local z axis each frame and, once a collider carrying AnimationControl
 * enters its trigger, reports the pickup to the object tagged GameUI and plays a collect sequence.
 * Start puts it at height 0.3 and picks its material from Resources by GameManager.characterType;
 * setResult spawns effectObject, fades and lifts the pickup, plays its audio, and the fade's
 * completion callback removeObj destroys it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SpecialObj : MonoBehaviour
{
	public GameObject effectObject;
	
	public virtual void Start()
	{
		GameManager gameManager = (GameManager) UnityEngine.Object.FindObjectOfType(typeof (GameManager));
		Renderer renderer;
		string path;
		float y;
		float single = 0.3f;
		Vector3 position = transform.position;
		y = single;
		// The height is forced to 0.3 whatever the placed y was; x and z stay where they were.
		position.y = y;
		transform.position = position;
		
		renderer = (Renderer) GetComponentInChildren(typeof (Renderer));
		path = "oi";
		// characterType 2 selects the trojan material; every other value keeps the default path.
		if (gameManager.characterType == 2)
		{
			path = "trojan";
		}
		renderer.material = (Resources.Load("Assets/item/" + path) as Material);
	}
	
	public virtual void OnTriggerEnter(Collider collider)
	{
		AnimationControl animationControl = (AnimationControl) collider.GetComponent(typeof (AnimationControl));
		if (animationControl == (UnityEngine.Object) null)
		{
			return;
		}
		GameObject gameObject = GameObject.FindWithTag("GameUI") as GameObject;
		gameObject.SendMessage("addSpecial");
		setResult();
	}
	
	public virtual void Update()
	{
		transform.Rotate((float) 0, (float) 0, (float) 1);
	}
	
	public virtual void setResult()
	{
		float single = 1f;
		float y = transform.position.y;
		UnityEngine.Object.Instantiate((UnityEngine.Object) effectObject, new Vector3(transform.position.x, transform.position.y - 2f, transform.position.z), Quaternion.identity);
		GameObject obj = gameObject;
		Hashtable fadeArgs = new Hashtable();
		fadeArgs.Add("alpha", 0);
		fadeArgs.Add("time", 0.5f);
		fadeArgs.Add("onComplete", "removeObj");

		global::iTween.FadeTo(obj, fadeArgs);
		GameObject gameObject1 = gameObject;
		Hashtable moveArgs = new Hashtable();
		moveArgs.Add("y", y + 1.5f);
		moveArgs.Add("time", 1f);
		moveArgs.Add("transition", "easeInExpo");

		global::iTween.MoveTo(gameObject1, moveArgs);
		audio.Play((ulong) single);
	}
	
	public virtual void removeObj()
	{
		UnityEngine.Object.Destroy((UnityEngine.Object) gameObject);
	}
}
