using System;
using UnityEngine;

/// <summary>
/// An entry of the weapon table: its name, damage bonus, reach, how many uses it lasts and the
/// model that AnimationControl mounts on the character.
/// </summary>
[Serializable]
public class WeaponInfo {
	public string title;
	public int id;
	public float strength;
	public float distanceRadius;
	public int maxLife;
	public GameObject targetObject;
}
