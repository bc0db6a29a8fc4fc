/*
 * Draws one button per weapon name and mounts a copy of the matching prefab under MountTarget when
 * a button is pressed.
 */
using UnityEngine;

public class weaponSwicther : MonoBehaviour {

	public GameObject weapon1;
	public GameObject weapon2;
	public GameObject weapon3;
	public GameObject weapon4;
	public GameObject weapon5;
	public GameObject weapon6;
	public GameObject weapon7;	
	private UnityScript.Lang.Array NameArray;
	private Transform playerTarget;
	public Transform MountTarget;

	public void Start () {
		playerTarget = GameObject.FindWithTag("player").transform;
	}	
	public void OnGUI(){
		NameArray = new UnityScript.Lang.Array(new object[] { "axe1","axe2","bat","knife1","knife2","knife3","machete" });		
		// Buttons are stacked 100 pixels apart.
		for(int i = 0; i<NameArray.length; i++){
			string name = (string)NameArray[i];			
			if (GUI.Button (new Rect (0,i * 100,100,50), name)) {
				// Reflection reads the field named weapon plus the button's 1-based position, so
				// bat at index 2 reads weapon3.
				GameObject parserobj = GetType().GetField("weapon" +(i+1)).GetValue(this) as GameObject;
				GameObject obj = Instantiate(parserobj, MountTarget.position, MountTarget.rotation) as GameObject;
				print("IS ::" +MountTarget);
				obj.transform.parent 	= MountTarget.transform;
				obj.transform.position 	= MountTarget.transform.position;				
			}
		}
		
	}
	
	
}
