// Stand-in for uniSWF (namespace pumpkin), the Flash-style menu renderer. Nothing is drawn: a
// MovieClip is built from a plain placeholder file that lists each library symbol and its named
// children, and the display list, its events and its tweens work as the menus use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using pumpkin.display;
using pumpkin.events;

namespace pumpkin.events
{
	public class CEvent
	{
		public const string ENTER_FRAME = "enterFrame";
		public string type;
		public object target;
		public object currentTarget;
		public CEvent(string type) { this.type = type; }
	}

	public class MouseEvent : CEvent
	{
		public const string CLICK = "click";
		public const string MOUSE_ENTER = "mouseEnter";
		public const string MOUSE_LEAVE = "mouseLeave";
		public MouseEvent(string type) : base(type) { }
	}

	public class EventDispatcher
	{
		public delegate void EventCallback(CEvent e);
		readonly Dictionary<string, List<EventCallback>> listeners = new Dictionary<string, List<EventCallback>>();

		public void addEventListener(string type, EventCallback listener)
		{
			List<EventCallback> list;
			if (!listeners.TryGetValue(type, out list)) listeners[type] = list = new List<EventCallback>();
			if (!list.Contains(listener)) list.Add(listener);
		}
		public void removeEventListener(string type, EventCallback listener)
		{
			List<EventCallback> list;
			if (listeners.TryGetValue(type, out list)) list.Remove(listener);
		}
		public bool hasEventListener(string type)
		{
			List<EventCallback> list;
			return listeners.TryGetValue(type, out list) && list.Count > 0;
		}
		public void dispatchEvent(CEvent e)
		{
			if (e.target == null) e.target = this;
			e.currentTarget = this;
			List<EventCallback> list;
			if (listeners.TryGetValue(e.type, out list))
				foreach (var listener in list.ToArray()) listener(e);
		}
	}
}

namespace pumpkin.display
{
	public class DisplayObject : EventDispatcher
	{
		public float x, y, scaleX = 1f, scaleY = 1f, alpha = 1f;
		public bool visible = true;
		public string name;
		public UnityEngine.Rect clipRect;
		public bool hasClipRect;
		public bool mouseEnabled = true;
		public object userData;
		internal float baseWidth, baseHeight;

		public DisplayObjectContainer parent { get; internal set; }
		public float width { get { return baseWidth * scaleX; } }
		public float height { get { return baseHeight * scaleY; } }

		public DisplayObject getChildByName(string name)
		{
			var container = this as DisplayObjectContainer;
			return container == null ? null : container.children.FirstOrDefault(c => c.name == name);
		}
		public T getChildByName<T>(string name) where T : DisplayObject { return getChildByName(name) as T; }
	}

	public class DisplayObjectContainer : DisplayObject
	{
		internal readonly List<DisplayObject> children = new List<DisplayObject>();
		public bool mouseChildrenEnabled = true;

		public int numChildren { get { return children.Count; } }
		public IEnumerable<DisplayObject> Children { get { return children.ToArray(); } }

		public void addChild(DisplayObject child)
		{
			if (child.parent != null) child.parent.removeChild(child);
			children.Add(child);
			child.parent = this;
		}
		public void removeChild(DisplayObject child)
		{
			if (child == null || !children.Remove(child)) return;
			child.parent = null;
		}
		public void setChildIndex(DisplayObject child, int index)
		{
			if (!children.Remove(child)) return;
			children.Insert(Math.Min(Math.Max(index, 0), children.Count), child);
		}
	}

	public class Graphics
	{
		readonly Sprite owner;
		internal Graphics(Sprite owner) { this.owner = owner; }
		/// <summary>
		/// Nothing is drawn here, unlike the real call. It only widens baseWidth and baseHeight to
		/// cover the rectangle, so a 100x40 rectangle at (10, 5) makes the sprite at least 110 by
		/// 45 before scaling.
		/// </summary>
		public void drawSolidRectangle(UnityEngine.Color color, float x, float y, float width, float height)
		{
			owner.baseWidth = Math.Max(owner.baseWidth, x + width);
			owner.baseHeight = Math.Max(owner.baseHeight, y + height);
		}
	}

	public class Sprite : DisplayObjectContainer
	{
		public bool buttonMode;
		public readonly Graphics graphics;
		public Sprite() { graphics = new Graphics(this); }
	}

	public class MovieClip : Sprite
	{
		public int currentFrame = 1;
		/// <summary>The library symbol this clip was made from, or null for a child clip.</summary>
		public readonly string symbolName;

		internal MovieClip(Library.Node node) { Library.Fill(this, node); }
		public MovieClip(string uri)
		{
			int colon = uri.LastIndexOf(':');
			symbolName = uri.Substring(colon + 1);
			var node = Library.Find(uri.Substring(0, colon), symbolName);
			if (node != null) Library.Fill(this, node);
		}
		/// <summary>
		/// Only the frame number is stored, never below 1. Children and size stay as Library.Fill
		/// built them, where a real clip would show that frame's content.
		/// </summary>
		public void gotoAndStop(int frame) { currentFrame = Math.Max(frame, 1); }
		/// <summary>
		/// The body is empty because this clip never plays: there is no timeline for stop to halt,
		/// as there is on a playing MovieClip.
		/// </summary>
		public void stop() { }
	}

	public class Stage : DisplayObjectContainer
	{
		public float stageWidth = 960, stageHeight = 640;

		/// <summary>
		/// Sends a mouse event as a pointer on the given object would: the object that takes it is
		/// the outermost one whose children are closed to the mouse, else the nearest mouse-enabled
		/// one, and the event bubbles up from there.
		/// </summary>
		public void SendMouse(DisplayObject at, string type)
		{
			var chain = new List<DisplayObject>();
			for (var o = at; o != null; o = o.parent) chain.Insert(0, o);
			DisplayObject target = at;
			foreach (var o in chain)
			{
				var c = o as DisplayObjectContainer;
				if (c != null && !c.mouseChildrenEnabled && o != at) { target = o; break; }
			}
			while (target != null && !target.mouseEnabled) target = target.parent;
			var e = new MouseEvent(type) { target = target };
			for (var o = target; o != null; o = o.parent)
				if (o.hasEventListener(type)) o.dispatchEvent(e);
		}

		internal void EnterFrame()
		{
			var all = new List<DisplayObject>();
			Walk(this, all);
			foreach (var o in all)
				if (o.hasEventListener(CEvent.ENTER_FRAME)) o.dispatchEvent(new CEvent(CEvent.ENTER_FRAME));
		}
		static void Walk(DisplayObject o, List<DisplayObject> all)
		{
			all.Add(o);
			var c = o as DisplayObjectContainer;
			if (c != null) foreach (var child in c.children.ToArray()) Walk(child, all);
		}
	}

	/// <summary>
	/// Reads the placeholder of a .swf: "Resources/FILE.txt" beside the program. Each unindented
	/// line names a symbol; lines indented two spaces more are its named children, "text" marks a
	/// text field and WxH gives a size.
	/// </summary>
	internal static class Library
	{
		internal class Node
		{
			public string name;
			public bool text;
			public float width, height;
			public List<Node> children = new List<Node>();
		}
		static readonly Dictionary<string, Dictionary<string, Node>> files = new Dictionary<string, Dictionary<string, Node>>();

		internal static Node Find(string file, string symbol)
		{
			Dictionary<string, Node> symbols;
			if (!files.TryGetValue(file, out symbols)) files[file] = symbols = Load(file);
			Node node;
			if (symbols.TryGetValue(symbol, out node)) return node;
			UnityEngine.Debug.Log("uniSWF: no symbol " + symbol + " in " + file);
			return null;
		}
		static Dictionary<string, Node> Load(string file)
		{
			var symbols = new Dictionary<string, Node>();
			var stack = new List<Node>();
			foreach (var raw in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", file + ".txt")))
			{
				if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
				int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
				var words = raw.Trim().Split(' ');
				var node = new Node { name = words[0] };
				foreach (var w in words.Skip(1))
				{
					if (w == "text") node.text = true;
					else if (w.Contains("x"))
					{
						var size = w.Split('x');
						node.width = float.Parse(size[0]);
						node.height = float.Parse(size[1]);
					}
				}
				if (depth == 0) symbols[node.name] = node;
				else stack[depth - 1].children.Add(node);
				if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(node);
			}
			return symbols;
		}
		internal static void Fill(MovieClip clip, Node node)
		{
			clip.baseWidth = node.width;
			clip.baseHeight = node.height;
			foreach (var child in node.children)
			{
				DisplayObject o = child.text ? (DisplayObject)new pumpkin.text.TextField() : new MovieClip(child);
				o.name = child.name;
				clip.addChild(o);
			}
		}
	}
}

namespace pumpkin.text
{
	public class TextField : DisplayObject
	{
		public string text = "";
	}
}

namespace pumpkin.tweener
{
	public class TweenerObj
	{
		public delegate void Callback();
		internal DisplayObject target;
		internal float time, delay, elapsed;
		internal string transition;
		internal Dictionary<string, float> to = new Dictionary<string, float>();
		internal Dictionary<string, float> from;
		internal Callback onComplete;

		public TweenerObj OnComplete(Callback callback) { onComplete = callback; return this; }
	}

	/// <summary>Tweens a display object's x, y, scaleX, scaleY and alpha on unscaled frame time.</summary>
	public static class Tweener
	{
		static List<TweenerObj> tweens = new List<TweenerObj>();
		static Tweener() { UnityEngine.Host.Resetting += () => tweens.Clear(); }

		public static TweenerObj addTween(object target, Hashtable args)
		{
			var tween = new TweenerObj { target = (DisplayObject)target, transition = "linear" };
			foreach (DictionaryEntry entry in args)
			{
				string key = (string)entry.Key;
				if (key == "time") tween.time = Convert.ToSingle(entry.Value);
				else if (key == "delay") tween.delay = Convert.ToSingle(entry.Value);
				else if (key == "transition") tween.transition = (string)entry.Value;
				else tween.to[key] = Convert.ToSingle(entry.Value);
			}
			tweens.Add(tween);
			return tween;
		}
		public static void removeTweens(object target) { tweens.RemoveAll(t => t.target == target); }

		internal static void Advance(float dt)
		{
			foreach (var t in tweens.ToArray())
			{
				if (!tweens.Contains(t)) continue;
				float step = dt;
				if (t.delay > 0)
				{
					t.delay -= step;
					if (t.delay > 0) continue;
					step = -t.delay;
				}
				if (t.from == null) t.from = t.to.Keys.ToDictionary(k => k, k => Get(t.target, k));
				t.elapsed += step;
				float p = t.time <= 0 ? 1f : Math.Min(t.elapsed / t.time, 1f);
				float e = Ease(t.transition, p);
				foreach (var k in t.to.Keys) Set(t.target, k, t.from[k] + (t.to[k] - t.from[k]) * e);
				if (p < 1f) continue;
				tweens.Remove(t);
				if (t.onComplete != null) t.onComplete();
			}
		}

		static float Get(DisplayObject o, string property)
		{
			switch (property)
			{
				case "x": return o.x;
				case "y": return o.y;
				case "scaleX": return o.scaleX;
				case "scaleY": return o.scaleY;
				case "alpha": return o.alpha;
			}
			throw new ArgumentException("Tweener cannot tween " + property);
		}
		static void Set(DisplayObject o, string property, float value)
		{
			switch (property)
			{
				case "x": o.x = value; break;
				case "y": o.y = value; break;
				case "scaleX": o.scaleX = value; break;
				case "scaleY": o.scaleY = value; break;
				case "alpha": o.alpha = value; break;
			}
		}

		/// <summary>The standard easing curves, from progress 0..1 to eased progress.</summary>
		internal static float Ease(string transition, float t)
		{
			const float c1 = 1.70158f, c3 = c1 + 1f;
			switch ((transition ?? "linear").ToLowerInvariant())
			{
				case "easeinsine": return 1f - (float)Math.Cos(t * Math.PI / 2);
				case "easeoutsine": return (float)Math.Sin(t * Math.PI / 2);
				case "easeincubic": return t * t * t;
				case "easeoutcubic": return 1f - (float)Math.Pow(1 - t, 3);
				case "easeinquint": return (float)Math.Pow(t, 5);
				case "easeoutquint": return 1f - (float)Math.Pow(1 - t, 5);
				case "easeinexpo": return t <= 0 ? 0f : (float)Math.Pow(2, 10 * t - 10);
				case "easeoutexpo": return t >= 1 ? 1f : 1f - (float)Math.Pow(2, -10 * t);
				case "easeinoutexpo":
					if (t <= 0 || t >= 1) return t <= 0 ? 0f : 1f;
					return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2;
				case "easeinback": return c3 * t * t * t - c1 * t * t;
				case "easeoutback": return 1f + c3 * (float)Math.Pow(t - 1, 3) + c1 * (float)Math.Pow(t - 1, 2);
				default: return t;
			}
		}
	}
}

/// <summary>The overlay camera whose stage the menus draw on; it runs ENTER_FRAME and the tweens.</summary>
public class MovieClipOverlayCameraBehaviour : UnityEngine.MonoBehaviour
{
	public Stage stage = new Stage();

	public virtual void Update()
	{
		stage.EnterFrame();
		pumpkin.tweener.Tweener.Advance(UnityEngine.Time.unscaledDeltaTime);
	}
}
