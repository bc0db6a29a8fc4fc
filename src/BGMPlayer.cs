using UnityEngine;

/// <summary>
/// Plays the stage music on the object tagged BGM, at the volume the music flag gives.
/// AnimationControl disables it and stops the music when the hero dies.
/// </summary>
public class BGMPlayer : MonoBehaviour {
	public GameManager globalParam;

	public virtual void Start(){
		globalParam = (GameManager)FindObjectOfType(typeof(GameManager));
		// The same volumes as the pause screen's music toggle: 0.3 on, 0 off.
		audio.volume = globalParam.BGMFLG == 1 ? 0.3f : 0.0f;
		audio.Play();
	}
}
