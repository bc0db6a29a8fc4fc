// Stand-in for the Unity engine (UnityEngine). Unity is not rebuilt here: this is the least engine
// that lets the game's scripts run as Unity runs them (objects and components, the frame loop,
// coroutines, SendMessage, Instantiate, scenes, triggers, the math types), with nothing drawn and
// no sound made. Host is the side that Unity's editor and player take: it registers the scenes,
// keeps prefabs outside the scene and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, position, rotation);
		}
		public static void Destroy(Object obj) { Host.DestroyLater(obj, 0f); }
		public static void Destroy(Object obj, float t) { Host.DestroyLater(obj, t); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in Host.ActiveObjects())
				foreach (var c in go.components)
					if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool _active = true;
		internal bool isPrefab, keep;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			isPrefab = prefab;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!prefab) Host.objects.Add(this);
		}

		public bool active
		{
			get { return _active; }
			set
			{
				bool was = activeInHierarchy;
				_active = value;
				if (!was && activeInHierarchy) Host.AwakeTree(this);
			}
		}
		internal bool activeInHierarchy
		{
			get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!isPrefab && activeInHierarchy) Host.Awake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			// As Unity: a destroyed object's parts can't be asked for.
			if (destroyed) throw new InvalidOperationException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (var c in components) if (c.GetType().Name == type) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c)).ToArray(); }
		public Component GetComponentInChildren(Type type)
		{
			var all = GetComponentsInChildren(type);
			return all.Length > 0 ? all[0] : null;
		}
		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			Collect(transform, type, found);
			return found.ToArray();
		}
		static void Collect(Transform t, Type type, List<Component> found)
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (var c in t.gameObject.components) if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (var child in t.children) Collect(child, type, found);
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false, true); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true, true); }

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			var all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.ActiveObjects().Where(go => go.tag == tag).ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }

		internal virtual void Tick(float deltaTime) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Host.FindMethod(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int lastFrame;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class AsyncOperation : YieldInstruction { }

	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		internal Vector3 lossyScale
		{
			get { return _parent == null ? localScl : Vector3.Scale(_parent.lossyScale, localScl); }
		}
		public Vector3 position
		{
			get { return _parent == null ? localPos : _parent.TransformPoint(localPos); }
			set { localPos = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRot : _parent.rotation * localRot; }
			set { localRot = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				// Only world position and rotation survive a change of parent. The local scale
				// stays as it was, so the world scale can change. Unity also keeps the world scale
				// as far as it can.
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null)
				{
					value.children.Add(this);
					if (value.gameObject.isPrefab) Host.MakePrefab(gameObject);
				}
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Rotate(Vector3 axis, float angle) { localRot = localRot * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Transform target)
		{
			Vector3 dir = target.position - position;
			if (dir.sqrMagnitude > 0) rotation = Quaternion.LookRotation(dir);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
		[NonSerialized] public Vector3 velocity;

		/// <summary>
		/// This moves straight through every collider and returns nothing. In Unity, Move is
		/// stopped by colliders and returns CollisionFlags. Here velocity is the motion divided by
		/// this frame's deltaTime, or zero while time is paused.
		/// </summary>
		public void Move(Vector3 motion)
		{
			if (!enabled) return;
			transform.position = transform.position + motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
		}
		/// <summary>
		/// There is no gravity and no ground test. The y part is dropped, and true comes back
		/// whenever the controller is enabled. Unity adds gravity and returns whether the
		/// controller is grounded.
		/// </summary>
		public bool SimpleMove(Vector3 speed)
		{
			if (!enabled) return false;
			speed.y = 0;
			transform.position = transform.position + speed * Time.deltaTime;
			velocity = speed;
			return true;
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationState
	{
		internal WrapMode? mode;
		public float speed = 1f;
		/// <summary>
		/// No clip is loaded, so every state lasts one unit of time unless code changes it. A Once
		/// clip therefore ends after 1 / speed seconds, for example 2 seconds at speed 0.5. In
		/// Unity, length is the clip's own length.
		/// </summary>
		internal float length = 1f, time;
		public WrapMode wrapMode { get { return mode ?? WrapMode.Default; } set { mode = value; } }
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode = WrapMode.Default;
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] string playing;
		[NonSerialized] Queue<string> queued = new Queue<string>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// Any name gets a fresh state here. Unity gives null for a clip the Animation does
				// not have.
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public void Play(string name)
		{
			queued.Clear();
			if (playing == name) return;
			playing = name;
			this[name].time = 0;
		}
		/// <summary>
		/// There is no blend: the clip switches at once, as with Play, and the fade length is
		/// ignored. Unity fades over the given length.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFadeQueued(string name)
		{
			if (playing == null) Play(name);
			else queued.Enqueue(name);
		}
		public void Stop() { playing = null; queued.Clear(); }
		public bool IsPlaying(string name) { return playing != null && playing == name; }

		internal override void Tick(float deltaTime)
		{
			if (playing == null || !enabled) return;
			var s = this[playing];
			s.time += deltaTime * s.speed;
			WrapMode mode = s.mode ?? wrapMode;
			if (mode != WrapMode.Loop && s.time >= s.length)
			{
				playing = null;
				if (queued.Count > 0) Play(queued.Dequeue());
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip clip;
		[NonSerialized] public bool isPlaying;
		[NonSerialized] public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
		/// <summary>
		/// Nothing plays, so isPlaying stays true until Stop. Unity clears it when the clip ends.
		/// The played list keeps every clip asked for, one-shots included.
		/// </summary>
		public void Play() { isPlaying = true; played.Add(clip); }
		/// <summary>
		/// The delay is ignored and the clip starts at once. Unity waits the given number of
		/// samples first.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class Camera : Behaviour
	{
		public float fov = 60f;
		public static Camera main
		{
			get
			{
				foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					var cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] public bool isPlaying = true;
		public void Stop() { isPlaying = false; }
		public void Play() { isPlaying = true; }
	}

	public class Texture2D : Object { }
	public class GUISkin : Object { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized
		{
			get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Angle(Vector3 from, Vector3 to)
		{
			float d = from.magnitude * to.magnitude;
			if (d < 1e-10f) return 0;
			return (float)Math.Acos(Mathf.Clamp(Dot(from, to) / d, -1f, 1f)) * Mathf.Rad2Deg;
		}
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			float cm = current.magnitude, tm = target.magnitude;
			float mag = cm + Mathf.Clamp(tm - cm, -maxMagnitudeDelta, maxMagnitudeDelta);
			if (cm < 1e-5f || tm < 1e-5f) return target.normalized * mag;
			Vector3 from = current / cm, to = target / tm;
			float angle = (float)Math.Acos(Mathf.Clamp(Dot(from, to), -1f, 1f));
			if (angle <= maxRadiansDelta) return to * mag;
			Vector3 ortho = to - from * Dot(from, to);
			if (ortho.sqrMagnitude < 1e-10f) ortho = Cross(from, Math.Abs(from.y) < 0.99f ? up : right);
			ortho = ortho.normalized;
			return (from * (float)Math.Cos(maxRadiansDelta) + ortho * (float)Math.Sin(maxRadiansDelta)) * mag;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 a = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(h);
			return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(h));
		}
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude < 1e-10f) return identity;
			Vector3 r = Vector3.Cross(Vector3.up, f);
			r = r.sqrMagnitude < 1e-10f ? Vector3.right : r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			// Columns r, u, f of the rotation matrix to a quaternion.
			float m00 = r.x, m11 = u.y, m22 = f.z, trace = m00 + m11 + m22;
			if (trace > 0)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float s2 = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
			return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, 0.25f * s2, (r.y - u.x) / s2);
		}
		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2f * (y * z - w * x), m02 = 2f * (x * z + w * y), m22 = 1f - 2f * (x * x + y * y);
				float m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z);
				float ex = (float)Math.Asin(Mathf.Clamp(-m12, -1f, 1f)) * Mathf.Rad2Deg;
				float ey = Mathf.Atan2(m02, m22) * Mathf.Rad2Deg;
				float ez = Mathf.Atan2(m10, m11) * Mathf.Rad2Deg;
				return new Vector3((ex + 360f) % 360f, (ey + 360f) % 360f, (ez + 360f) % 360f);
			}
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public const float Infinity = float.PositiveInfinity;
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }
		public static float value { get { return (float)rng.NextDouble(); } }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		// Frame time without timeScale; the menu tweens run on it.
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	// No keyboard or gamepad here: the game's touch controls stand in for them.
	public static class Input
	{
		public static float GetAxisRaw(string axisName) { return 0f; }
		public static bool GetButtonDown(string buttonName) { return false; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class GUI
	{
		/// <summary>
		/// Nothing is drawn. A button gives true only when the host pressed a label with that text
		/// before this frame's OnGUI, and only for the first Button call with that text, since
		/// Remove uses the press up. Unity gives true when the drawn button is clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return Host.guiPresses.Remove(text); }
	}

	public static class Resources
	{
		/// <summary>
		/// Whatever the path, a new Material named after it comes back. Unity loads the asset
		/// stored at that path, of any type, or gives null when there is none.
		/// </summary>
		public static Object Load(string path) { return new Material { name = path }; }
	}

	public static class Physics
	{
		public static void IgnoreCollision(Collider collider1, Collider collider2) { Host.ignored.Add(Host.Pair(collider1, collider2)); }
		/// <summary>
		/// This is always a miss: hitInfo stays empty and false comes back. Unity tests the ray
		/// against the scene's colliders.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Host.pendingScene = name; }
		public static AsyncOperation LoadLevelAsync(string name) { Host.pendingScene = name; return new AsyncOperation(); }
		/// <summary>
		/// The URL is only printed. Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	// The leaderboard service is not reached: scores are printed.
	public static class Social
	{
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Social: score " + score + " reported to " + board);
			if (callback != null) callback(true);
		}
		public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboard shown"); }
	}

	// Keeps values in a plain key=value file whose path the host sets.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		internal static void Open(string file)
		{
			path = file;
			values = new Dictionary<string, string>();
			if (file == null || !File.Exists(file)) return;
			foreach (var line in File.ReadAllLines(file))
			{
				int i = line.IndexOf('=');
				if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
			}
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static int GetInt(string key, int defaultValue)
		{
			string s;
			return values.TryGetValue(key, out s) ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
		}
		/// <summary>
		/// Values live only in memory until Save writes the whole file, and nothing writes them
		/// when the player quits. Unity also saves them on quit.
		/// </summary>
		public static void Save()
		{
			if (path == null) return;
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(path, values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	/// <summary>
	/// The engine's side that the editor and the player hold: scenes, prefabs, the frame loop.
	/// </summary>
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static HashSet<string> guiPresses = new HashSet<string>();
		internal static HashSet<string> ignored = new HashSet<string>();
		internal static string pendingScene;
		static Dictionary<string, Collider[]> touching = new Dictionary<string, Collider[]>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static int frame;
		static long nextId;
		static Dictionary<Collider, long> ids = new Dictionary<Collider, long>();

		/// <summary>Runs after a reset, so other stand-ins can clear their state.</summary>
		public static event Action Resetting;
		public static string loadedScene { get; private set; }
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetPrefsPath(string path) { PlayerPrefs.Open(path); }
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void PressGUI(string label) { guiPresses.Add(label); }

		/// <summary>A GameObject kept outside the scene: not found, not updated, only instantiated.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, true); }

		/// <summary>Clears the world and the clock: a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray()) Kill(go);
			objects.Clear(); coroutines.Clear(); guiPresses.Clear(); ignored.Clear(); touching.Clear(); destroys.Clear();
			scenes.Clear(); ids.Clear();
			pendingScene = null; loadedScene = null; frame = 0;
			Time.time = 0; Time.deltaTime = 0; Time.unscaledDeltaTime = 0; Time.timeScale = 1f;
			if (Resetting != null) Resetting();
		}

		/// <summary>Destroys every object not kept across scenes and builds the named scene.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.Log("Scene '" + name + "' is not registered"); return; }
			foreach (var go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) Kill(go);
			touching.Clear();
			loadedScene = name;
			build();
		}

		public static void Run(float seconds, float frameTime = 1f / 30f)
		{
			int n = (int)Math.Round(seconds / frameTime);
			for (int i = 0; i < n; i++) Frame(frameTime);
		}

		public static void Frame(float dt)
		{
			frame++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (var b in Behaviours())
			{
				if (b.started || !Runs(b)) continue;
				if (!b.awoken) Awake(b);
				b.started = true;
				Call(b, "Start");
			}
			// The physics step, and with it the triggers, only runs while time moves.
			if (Time.timeScale > 0)
			{
				// FixedUpdate runs once per frame with the frame's own deltaTime. Unity calls it
				// at a fixed timestep, so zero, one or several times per frame, and the triggers
				// are checked on that same single step.
				foreach (var b in Behaviours()) if (Runs(b)) Call(b, "FixedUpdate");
				Triggers();
			}
			foreach (var b in Behaviours()) if (Runs(b) && b.started) Call(b, "Update");
			foreach (var go in ActiveObjects())
				foreach (var c in go.components.ToArray()) c.Tick(Time.deltaTime);
			StepCoroutines();
			foreach (var b in Behaviours()) if (Runs(b) && b.started) Call(b, "LateUpdate");
			foreach (var b in Behaviours()) if (Runs(b) && b.started) Call(b, "OnGUI");
			guiPresses.Clear();

			foreach (var d in destroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroys.Remove(d);
				var go = d.Key as GameObject;
				if (go != null) Kill(go);
				else if (d.Key is Component) { var c = (Component)d.Key; c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			if (pendingScene != null) LoadScene(pendingScene);
		}

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			return objects.Where(go => go.activeInHierarchy).ToArray();
		}
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
		}
		static bool Runs(MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) return m;
			return null;
		}
		// As Unity: an error in one script's callback is logged and the frame goes on.
		static void Call(MonoBehaviour b, string method)
		{
			var m = FindMethod(b.GetType(), method, 0);
			if (m == null) return;
			try
			{
				var result = m.Invoke(b, null);
				if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
			}
			catch (Exception e) { LogException(e); }
		}
		static void LogException(Exception e)
		{
			e = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
			Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Awake(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
		}
		internal static void AwakeTree(GameObject go)
		{
			if (go.isPrefab) return;
			foreach (var c in go.components.ToArray()) Awake(c);
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy) AwakeTree(child.gameObject);
		}
		internal static void MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			objects.Remove(go);
			foreach (var child in go.transform.children) MakePrefab(child.gameObject);
		}

		internal static void Send(GameObject go, string method, object value, bool hasValue, bool report)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (var c in go.components.OfType<MonoBehaviour>().ToArray())
				{
					var m = hasValue ? FindMethod(c.GetType(), method, 1) ?? FindMethod(c.GetType(), method, 0) : FindMethod(c.GetType(), method, 0);
					if (m == null) continue;
					received = true;
					object[] args = null;
					if (m.GetParameters().Length == 1) args = new[] { Convert(value, m.GetParameters()[0].ParameterType) };
					object result;
					try { result = m.Invoke(c, args); }
					catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
					if (result is IEnumerator) c.StartCoroutine((IEnumerator)result);
				}
			if (!received && report) Debug.Log("SendMessage " + method + " has no receiver on " + go.name);
		}
		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && (type.IsPrimitive || type.IsEnum)) return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			return value;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine, lastFrame = frame };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because " + owner.name + " is inactive");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}
		static void Step(Coroutine co)
		{
			co.lastFrame = frame;
			if (!co.routine.MoveNext()) { co.done = true; coroutines.Remove(co); return; }
			var wait = co.routine.Current as WaitForSeconds;
			co.resumeAt = wait != null ? Time.time + wait.seconds : 0f;
		}
		static void StepCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (co.lastFrame == frame || Time.time < co.resumeAt) continue;
				var inner = co.routine.Current as Coroutine;
				if (inner != null && !inner.done) continue;
				try { Step(co); }
				catch (Exception e) { co.done = true; coroutines.Remove(co); LogException(e); }
			}
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null)) return;
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}
		static void Kill(GameObject go)
		{
			foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			objects.Remove(go);
			coroutines.RemoveAll(co => co.owner.gameObject == (object)go);
			if (go.transform.parent != null && !go.transform.parent.gameObject.destroyed) go.transform.parent.children.Remove(go.transform);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			var root = CloneTree(source, null, map);
			root.name = source.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (var pair in map.ToArray())
			{
				var from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				CopyFields(from, (Component)pair.Value, map);
			}
			if (root.activeInHierarchy) AwakeTree(root);
			return original is GameObject ? (Object)root : (Object)map[original];
		}
		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name);
			go.tag = source.tag;
			go.active = false;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in source.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
			// Set without waking: the copy wakes once its fields are in.
			go._active = source.active;
			return go;
		}
		// As Unity: public fields are copied, non-serialized ones keep their initial values.
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}
		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value != null && !(value is ValueType) && map.TryGetValue(value, out mapped)) return mapped;
			var array = value as Array;
			if (array == null) return value;
			var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
			return copy;
		}

		internal static string Pair(Collider a, Collider b)
		{
			long ia = Id(a), ib = Id(b);
			return Math.Min(ia, ib) + ":" + Math.Max(ia, ib);
		}
		static long Id(Collider c)
		{
			long id;
			if (!ids.TryGetValue(c, out id)) ids[c] = id = ++nextId;
			return id;
		}
		static bool Related(Transform a, Transform b)
		{
			for (var t = a; t != null; t = t.parent) if (t == b) return true;
			for (var t = b; t != null; t = t.parent) if (t == a) return true;
			return false;
		}
		static void Triggers()
		{
			var colliders = ActiveObjects().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
			var now = new Dictionary<string, Collider[]>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (Related(a.transform, b.transform)) continue;
					string key = Pair(a, b);
					if (ignored.Contains(key)) continue;
					float reach = a.radius + b.radius;
					// Every collider counts as a sphere of its radius around its transform's
					// position, whatever its shape or scale. A pair counts when either one is a
					// trigger, with no Rigidbody needed and no OnTriggerStay, unlike Unity. For
					// example, radii 0.5 and 0.5 touch when the centres are less than 1 apart.
					if ((a.transform.position - b.transform.position).sqrMagnitude >= reach * reach) continue;
					now[key] = new[] { a, b };
					if (touching.ContainsKey(key)) continue;
					Send(a.gameObject, "OnTriggerEnter", b, true, false);
					Send(b.gameObject, "OnTriggerEnter", a, true, false);
				}
			foreach (var pair in touching)
			{
				if (now.ContainsKey(pair.Key) || !pair.Value.All(c => c.gameObject.activeInHierarchy)) continue;
				Send(pair.Value[0].gameObject, "OnTriggerExit", pair.Value[1], true, false);
				Send(pair.Value[1].gameObject, "OnTriggerExit", pair.Value[0], true, false);
			}
			touching = now;
		}
	}
}
