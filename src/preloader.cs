/*
 * Loads a scene asynchronously: the stage select once when selectScene is set, clearing the flag,
 * otherwise scn plus sceneNum, such as scn3. It also resets timeScale to 1.
 */
using UnityEngine;

public class preloader : MonoBehaviour {

	AsyncOperation ao;
	public void Start () {
		GameManager globalParam;
		globalParam = (GameManager)FindObjectOfType(typeof(GameManager));	
		if (globalParam != null) {
			print(globalParam.sceneNum);	
			if(!globalParam.selectScene){
				ao = Application.LoadLevelAsync("scn"+globalParam.sceneNum);
			}else{
				globalParam.selectScene	= false;
				ao = Application.LoadLevelAsync("bovver_selectStage");
			}
			Time.timeScale = 1.0f;
		}		

	}
}
