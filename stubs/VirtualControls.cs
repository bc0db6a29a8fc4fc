// Stand-in for the Virtual Controls on-screen joystick and button. Nothing is drawn or touched:
// the host sets the stick's axes and presses the button.
using UnityEngine;

public class VCAnalogJoystickBase : MonoBehaviour
{
	public float AxisX;
	public float AxisY;
}

public class VCButtonBase : MonoBehaviour
{
	public delegate void VCButtonDelegate(VCButtonBase button);
	public VCButtonDelegate OnPress;
	public VCButtonDelegate OnRelease;

	/// <summary>A touch on the button: it reaches OnPress only while the button is shown.</summary>
	public void Press() { if (gameObject.activeInHierarchy && OnPress != null) OnPress(this); }
	public void Release() { if (gameObject.activeInHierarchy && OnRelease != null) OnRelease(this); }
}
