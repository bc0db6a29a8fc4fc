/*
 * Draws one button that sets selectScene, advances sceneNum by one and loads the preloader scene,
 * which reads both values.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour {

	public GUISkin mainmenuSkin;
	public Texture2D sampleTexture;
	public GameManager globalParam;
		
	public void Start () {
		globalParam = (GameManager)FindObjectOfType(typeof(GameManager));				
	}
	public void OnGUI(){
		if (GUI.Button (new Rect (0,0,100,50), "hello world")) {
			globalParam.selectScene	= true;	
			globalParam.sceneNum	= globalParam.sceneNum + 1;
			Application.LoadLevel("preloader");
		}
	}
}
