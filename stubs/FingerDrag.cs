// Stand-in for the finger-gesture plug-in behind the stage select's FingerObj: while enabled, a
// drag that the host makes is sent to the target as startDrag and moveTo messages.
using UnityEngine;

public class FingerDrag : MonoBehaviour
{
	public GameObject target;
	public bool listening = true;

	void OnEnable() { listening = true; }
	void OnDisable() { listening = false; }

	public void Drag(float fromX, float toX)
	{
		if (!listening) return;
		target.SendMessage("startDrag", new Vector2(fromX, 0));
		target.SendMessage("moveTo", new Vector2(toX, 0));
	}
}
