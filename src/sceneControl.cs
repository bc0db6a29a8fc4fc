/*
 * Every frame, activates each object that was tagged zombie at Start when it is within a squared
 * distance of 50 of the player, and deactivates farther ones unless their EnemyAI reports dead.
 */
using System;
using UnityEngine;

[Serializable]
public class sceneControl : MonoBehaviour
{
	private Transform _target;
	
	private UnityScript.Lang.Array gameOBJ;
	
	public virtual void Start()
	{
		_target = GameObject.FindWithTag("player").transform;
		gameOBJ = new UnityScript.Lang.Array();
		GameObject[] gameObjectArray = GameObject.FindGameObjectsWithTag("zombie");
		int num = 0;
		GameObject[] gameObjectArray1 = gameObjectArray;
		for (int i = gameObjectArray1.Length; num < i; num++)
		{
			gameOBJ.push((object) gameObjectArray1[num]);
		}
	}
	
	public virtual void Update()
	{
		for (int i = 0; i < gameOBJ.length; i++)
		{
			
			object obj = gameOBJ[i];
			if (!(obj is GameObject))
			{
				obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof (GameObject));
			}
			GameObject gameObject = (GameObject) obj;
			if (gameObject != (UnityEngine.Object) null)
			{
				Vector3 vector3 = gameObject.transform.position;
				// The squared distance avoids a square root; 50 equals a radius of about 7.07
				// units, so a zombie 7 units away (49) is active.
				if ((vector3 - _target.position).sqrMagnitude <= (float) (50))
				{
					gameObject.active = true;
				}
				else
				{
					if (!((EnemyAI) gameObject.GetComponent(typeof (EnemyAI))).dead)
					gameObject.active = false;
				}
			}
		}
	}
}
