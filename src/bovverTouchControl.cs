/*
 * Feeds a virtual joystick and fire button into the AnimationControl on the same object. setJoy
 * and setBtn receive the controls, the button callbacks toggle the fire input, and Update copies
 * the joystick axes into move and run inputs each frame.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class bovverTouchControl : MonoBehaviour
{
	private AnimationControl motor;
	private float moveSpeed;
	public VCAnalogJoystickBase Joys;
	public VCButtonBase btn;
	public virtual  void Awake()
	{
		this.motor = (object)((AnimationControl)this.GetComponent(typeof(AnimationControl))) as AnimationControl;
	}
	public virtual  void setJoy(object _joys)
	{
		this.Joys = (VCAnalogJoystickBase)RuntimeServices.Coerce(_joys , typeof(VCAnalogJoystickBase));
	}
	public virtual  void setBtn(object _btn)
	{
		this.btn = (VCButtonBase)RuntimeServices.Coerce(_btn , typeof(VCButtonBase));
		if (this.btn != null)
		{
			this.btn.OnPress = new VCButtonBase.VCButtonDelegate(this.OnPress);
			this.btn.OnRelease = new VCButtonBase.VCButtonDelegate(this.OnRelease);
		}
	}
	public virtual  void OnPress(VCButtonBase btn)
	{
		this.motor.inputFire = true;
	}
	public virtual  void OnRelease(VCButtonBase btn)
	{
		this.motor.inputFire = false;
	}
	public virtual  void Start()
	{
	}
	public virtual  void Update()
	{
		if (this.Joys != null)
		{
			Vector3 move = new Vector3(this.Joys.AxisX , 0 , this.Joys.AxisY);
			this.motor.inputMove = move;
			// Run is the part of squared stick strength above 0.5, rescaled so that 0.5 to 1 maps
			// to 0 to 1. Axes (0.9, 0) give 0.81, an excess of 0.31 and a run of 0.62; any tilt at
			// or below about 0.71 gives 0.
			float strength = move.sqrMagnitude;
			float excess = Mathf.Max(0 , (strength - this.moveSpeed));
			float run = excess / (1 - this.moveSpeed);
			this.motor.inputRun = run;
		}
	}
	public virtual  void Main()
	{
	}
	public bovverTouchControl()
	{
		this.moveSpeed = 0.5f;
	}
}
