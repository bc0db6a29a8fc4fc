// The start of the game here: Unity's player part. It opens the first scene, runs the frames and
// takes typed commands on stdin as the player's touches (see README).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;

/// <summary>
/// Main starts the player once, then reads stdin until it ends, echoing each line with "&gt; "
/// before running it, so the output shows every command above its result.
/// </summary>
public static class Program
{
	/// <summary>
	/// Names the environment variable that holds the progress file path; Main falls back to
	/// "game.prefs" only when the variable is unset.
	/// </summary>
	public const string PrefsVariable = "GAME_PREFS";
	/// <summary>
	/// One frame is 1/30 of a second; "wait" passes its number along with this frame time to
	/// Host.Run.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	public static void Main()
	{
		Start(Environment.GetEnvironmentVariable(PrefsVariable) ?? "game.prefs");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Commands.Run(line, Console.Out);
		}
	}

	/// <summary>A fresh start of the player with its progress in the given file.</summary>
	public static void Start(string prefsPath)
	{
		// The scenes are registered before the first one is loaded by name. The 960x640 screen is
		// the size the menus are laid out at.
		Host.Reset();
		Host.SetScreen(960, 640);
		Host.SetPrefsPath(prefsPath);
		Scenes.Register();
		Host.LoadScene(Scenes.First);
	}
}

public static class Commands
{
	public static void Run(string line, TextWriter output)
	{
		// The split keeps at most two parts, the verb and everything after it. For example, "stick
		// 0.5 -1" gives "stick" and "0.5 -1". The rest is trimmed because spaces after the verb
		// can stay in it.
		var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		// Any failure inside a command, such as an unparsable number or a missing second value, is
		// printed as "error: " plus the innermost message, so the read loop keeps going.
		try
		{
			switch (words[0])
			{
				case "wait": Host.Run(Number(arg), Program.FrameTime); break;
				case "click": Mouse(arg, pumpkin.events.MouseEvent.CLICK, output); break;
				case "over": Mouse(arg, pumpkin.events.MouseEvent.MOUSE_ENTER, output); break;
				case "out": Mouse(arg, pumpkin.events.MouseEvent.MOUSE_LEAVE, output); break;
				// The two values must be separated by one space. A doubled space leaves an empty
				// entry that fails to parse. Both axes are set on every joystick found.
				case "stick":
					var axes = arg.Split(' ');
					foreach (var stick in All<VCAnalogJoystickBase>())
					{
						stick.AxisX = Number(axes[0]);
						stick.AxisY = Number(axes[1]);
					}
					break;
				case "press": foreach (var b in All<VCButtonBase>()) b.Press(); break;
				case "release": foreach (var b in All<VCButtonBase>()) b.Release(); break;
				case "drag":
					var xs = arg.Split(' ');
					foreach (var finger in All<FingerDrag>()) finger.Drag(Number(xs[0]), Number(xs[1]));
					break;
				case "gui": Host.PressGUI(arg); break;
				case "load": Host.LoadScene(arg); break;
				case "ui": PrintUI(output); break;
				case "objects": PrintObjects(output); break;
				case "inspect": Inspect(arg, output); break;
				default: output.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e)
		{
			output.WriteLine("error: " + e.GetBaseException().Message);
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same in every locale. Bad text throws, and Run
	/// reports it.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Takes the first T on each object in Host.Objects, active or not, and skips objects that have
	/// none.
	/// </summary>
	static T[] All<T>() where T : Component
	{
		return Host.Objects.Select(go => go.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	/// <summary>
	/// Only overlay cameras on active objects count, so the ui, click and find commands see only
	/// the stages of active scenes.
	/// </summary>
	static Stage[] Stages()
	{
		return All<MovieClipOverlayCameraBehaviour>().Where(o => o.gameObject.active).Select(o => o.stage).ToArray();
	}

	/// <summary>The name a path segment matches: a clip's name, else its library symbol.</summary>
	public static string Label(DisplayObject o)
	{
		var clip = o as MovieClip;
		return o.name ?? (clip != null ? clip.symbolName : null);
	}

	/// <summary>
	/// The visible object at a path of names joined by "/": each is searched below the one
	/// before, the topmost first.
	/// </summary>
	public static DisplayObject Find(string path)
	{
		DisplayObject found = null;
		// Every stage is searched. A match in a later stage replaces one from an earlier stage, so
		// the last matching stage wins.
		foreach (var stage in Stages())
		{
			DisplayObject at = stage;
			// Each segment is looked up at any depth below the previous match, not only among
			// direct children. For "a/b", the topmost "a" is found first, then the topmost "b"
			// anywhere inside it.
			foreach (var name in path.Split('/'))
			{
				at = Below(at, name);
				if (at == null) break;
			}
			if (at != null) found = at;
		}
		return found;
	}

	static DisplayObject Below(DisplayObject at, string name)
	{
		var container = at as DisplayObjectContainer;
		if (container == null) return null;
		// Children are tried last to first, so the topmost comes first. A child's own descendants
		// are tried before the child itself. Hidden children are skipped together with everything
		// under them.
		foreach (var child in container.Children.Reverse())
		{
			if (!child.visible) continue;
			var inside = Below(child, name);
			if (inside != null) return inside;
			if (Label(child) == name) return child;
		}
		return null;
	}

	static void Mouse(string path, string type, TextWriter output)
	{
		var target = Find(path);
		if (target == null) { output.WriteLine("no visible clip at " + path); return; }
		// Climbs to the root, which is the stage that Find searched, and sends the event from
		// there.
		var root = target;
		while (root.parent != null) root = root.parent;
		((Stage)root).SendMouse(target, type);
	}

	static void PrintUI(TextWriter output)
	{
		foreach (var stage in Stages()) PrintTree(stage, "", output);
	}

	static void PrintTree(DisplayObject o, string path, TextWriter output)
	{
		// A hidden object hides its whole subtree. An object with no label prints nothing, but its
		// children still print under the parent's path.
		if (!o.visible) return;
		string label = Label(o);
		if (label != null)
		{
			path = path.Length == 0 ? label : path + "/" + label;
			var clip = o as MovieClip;
			var text = o as TextField;
			// Numbers are rounded for display: x=12.345 prints as "12.3" and scale 1.256 as
			// "1.26". The frame is added only for clips, and the quoted text only for text fields.
			output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}{1}{2} x={3:0.#} y={4:0.#} scale={5:0.##},{6:0.##} alpha={7:0.##}",
				path, clip != null ? " frame=" + clip.currentFrame : "", text != null ? " text=\"" + text.text + "\"" : "",
				o.x, o.y, o.scaleX, o.scaleY, o.alpha));
		}
		var container = o as DisplayObjectContainer;
		if (container != null) foreach (var child in container.Children) PrintTree(child, path, output);
	}

	static void PrintObjects(TextWriter output)
	{
		// Lists only active objects, with name, tag, world position and the type names of their
		// scripts.
		foreach (var go in Host.Objects.Where(go => go.active))
		{
			var scripts = go.GetComponents(typeof(MonoBehaviour)).Select(c => c.GetType().Name);
			output.WriteLine(go.name + " [" + go.tag + "] " + go.transform.position + " " + string.Join(", ", scripts));
		}
	}

	static void Inspect(string name, TextWriter output)
	{
		// An active object with the name is preferred; otherwise an inactive one with that name is
		// used.
		var go = Host.Objects.FirstOrDefault(o => o.name == name && o.active) ?? Host.Objects.FirstOrDefault(o => o.name == name);
		if (go == null) { output.WriteLine("no object " + name); return; }
		foreach (var script in go.GetComponents(typeof(MonoBehaviour)))
		{
			output.WriteLine(script.GetType().Name + ":");
			foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (field.DeclaringType.Assembly != typeof(Component).Assembly)
					output.WriteLine("  " + field.Name + " = " + Show(field.GetValue(script)));
		}
	}

	static string Show(object value)
	{
		// A destroyed engine object counts as false and shows as "null", the same as a real null.
		if (value == null || value is UnityEngine.Object && !(UnityEngine.Object)value) return "null";
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
		// Strings are checked before IEnumerable because a string is itself enumerable and would
		// otherwise print as a list of characters.
		if (value is string) return "\"" + value + "\"";
		if (value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Show)) + "]";
		var type = value.GetType();
		// Game types other than enums print their public fields recursively. For example, a
		// WeaponInfo shows as {title="KNIFE", id=2, ...}, and its targetObject shows by name.
		if (type.Assembly == typeof(GameManager).Assembly && !type.IsEnum)
			return "{" + string.Join(", ", type.GetFields().Select(f => f.Name + "=" + Show(f.GetValue(value)))) + "}";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
