/*
 * During Awake, spawns the chosen character at this pose, tags it player for other scripts'
 * lookups, and hands it the joystick and button.
 */
using UnityEngine;

public class startScene : MonoBehaviour {

public GameObject[] CharacterArray = new GameObject[3];
public GameObject player;
public GameManager globalParam;

public VCAnalogJoystickBase joy;
public VCButtonBase btn;

public void Awake () {
	globalParam = (GameManager)FindObjectOfType(typeof(GameManager));		
	// characterType is 1-based: 1 selects CharacterArray[0].
	player  = (GameObject)Instantiate(CharacterArray[globalParam.characterType -1] , transform.position, transform.rotation);
	player.tag = "player";	
	player.SendMessage("setJoy",joy);
	player.SendMessage("setBtn",btn);
}
}
