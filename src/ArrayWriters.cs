using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The writers that the array adapters in Assembly-CSharp.cs wrap: each writes a typed array or
/// list into a byte buffer, the array ones from a start offset.
/// </summary>
public delegate void ArrayAdapterDelegate(IList list, byte[] buffer, int offset);
public delegate void ListAdapterDelegate(IList list, byte[] buffer);

public delegate void IntArrayWriter(int[] list, byte[] buffer, int offset);
public delegate void FloatArrayWriter(float[] list, byte[] buffer, int offset);
public delegate void Vector2ArrayWriter(UnityEngine.Vector2[] list, byte[] buffer, int offset);
public delegate void Vector3ArrayWriter(UnityEngine.Vector3[] list, byte[] buffer, int offset);
public delegate void QuaternionArrayWriter(UnityEngine.Quaternion[] list, byte[] buffer, int offset);
public delegate void ColorArrayWriter(UnityEngine.Color[] list, byte[] buffer, int offset);

public delegate void IntListWriter(List<int> list, byte[] buffer);
public delegate void FloatListWriter(List<float> list, byte[] buffer);
public delegate void Vector2ListWriter(List<UnityEngine.Vector2> list, byte[] buffer);
public delegate void Vector3ListWriter(List<UnityEngine.Vector3> list, byte[] buffer);
public delegate void QuaternionListWriter(List<UnityEngine.Quaternion> list, byte[] buffer);
public delegate void ColorListWriter(List<UnityEngine.Color> list, byte[] buffer);
