/*
 * Draws radar markers around a main character and moves them on every frame. init positions the
 * clip, stores the character's transform and subscribes _update to enter-frame, then
 * DrawBlipsForTarget creates one marker for the first TargetPoint-tagged object and, when
 * isCollect is set, one for each collect-tagged object. _update pairs markers with those objects
 * by index and places each one through calBlip.
 */
using System;
using pumpkin.display;
using UnityScript.Lang;
using pumpkin.events;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class bovverRadar : EventDispatcher
{
	public MovieClip m_container;
	GameObject _mainCharacter;
	Transform centerObject;
	public float mapScale = 1.0f;
	int mapSizePercent = 30;
	public bool isCollect = true;
	GameObject[] gos;
	GameManager _global;
	GameObject[] col;
	UnityScript.Lang.Array mcArray;
	
	public bovverRadar(string uri)
	{
		m_container = (new MovieClip(uri));
	}
	
	public virtual MovieClip getContainer()
	{
		return m_container;
	}
	
	public virtual void init(GameObject mainCharacter, GameManager global, object _isCollect)
	{
		m_container.x = 67;
		m_container.y = 160;
		_global = global;
		_mainCharacter = mainCharacter;
		centerObject = _mainCharacter.transform;
		m_container.addEventListener(CEvent.ENTER_FRAME, _update);
		isCollect = RuntimeServices.UnboxBoolean(_isCollect);
		DrawBlipsForTarget();
	}
	
	public virtual void calBlip(GameObject go, MovieClip mc)
	{
		Vector3 v1 = centerObject.position;
		Vector3 v2 = go.transform.position;
		float distance = Vector3.Distance(v1, v2);
		
		//Calculate vectors and angle
		float vectorA = v1.x - v2.x;
		float vectorB = v1.z - v2.z;
		// Takes the angle of the offset in the x-z plane, shifted by -270 degrees, and places the
		// marker at that angle at the world distance times mapScale. Example: an object 10 units
		// along +z from the center with mapScale 1 gives vectorA 0 and vectorB -10; atan2 gives
		// 180, so the angle is -90, posX is 0 and posY is -10.
		float angle = Mathf.Atan2(vectorA, vectorB) * Mathf.Rad2Deg - 270;
		//Calculate posX and posY using trig
		
		float posX = distance * Mathf.Cos(angle * Mathf.Deg2Rad);
		float posY = distance * Mathf.Sin(angle * Mathf.Deg2Rad);
		//Set blip position to new position
		posX *= mapScale;
		posY *= mapScale;
		
		mc.x = posX;
		mc.y = posY;
	}
	
	/// <summary>
	/// Hook called at the end of each _update; empty here.
	/// </summary>
	protected virtual void OnEnterFrame(CEvent e)
	{
	}
	
	public virtual void DrawBlipsForTarget()
	{
		gos = GameObject.FindGameObjectsWithTag("TargetPoint");
		mcArray = new UnityScript.Lang.Array();
		// Marker 0 is for the target; collect markers follow in the same order as col.
		MovieClip target = new MovieClip(_global.resourceRoot + "start_ui.swf:dot_mc");
		mcArray.Add(target);
		m_container.addChild(target);
		if (isCollect) 
		{
			col = GameObject.FindGameObjectsWithTag("collect");
			
			foreach (GameObject go in col) {
				MovieClip source = new MovieClip(_global.resourceRoot + "start_ui.swf:ydot_mc");
				mcArray.Add(source);
				m_container.addChild(source);
			}
		}
	}
	
	public virtual void _update(CEvent e)
	{
		// Needs at least one TargetPoint object; collect markers are read from index 1 onward,
		// matching the order they were added.
		calBlip(gos[0], (mcArray[0] as MovieClip));
		if (isCollect) {
			int d = 1;
			foreach (GameObject go in col) {
				calBlip(go, (mcArray[d] as MovieClip));
				d += 1;
			}
		}
		OnEnterFrame(e);
	}
}
