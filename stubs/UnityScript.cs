// Stand-in for the UnityScript runtime (UnityScript.Lang): its growable Array and the built-in
// parse functions that the scripts compiled from UnityScript call.
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : ArrayList
	{
		public Array() { }
		public Array(params object[] items) : base(items) { }
		public void push(object value) { Add(value); }
		public int length { get { return Count; } }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
		public static float parseFloat(int value) { return value; }
	}
}
