// Stand-in for the Unity engine's player loop (not Unity's code): the scene, frames, messages by name,
// coroutines, Invoke, Instantiate's copy, Destroy and the overlap physics. The start drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		private static int frame;
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<Routine> timers = new List<Routine>();
		private static readonly List<KeyValuePair<GameObject, double>> doomed = new List<KeyValuePair<GameObject, double>>();
		private static HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static GameObject pressed, pressing;
		private static bool releasing, releaseAsButton;

		/// <summary>Builds the named scene; Application.LoadLevel calls it.</summary>
		public static Action<string> SceneBuilder;
		public static bool Quitting { get; internal set; }
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
			public double wakeAt;
			public int frame;
		}

		/// <summary>Forgets time, input, audio and the loaded PlayerPrefs, as a new run of the program would.</summary>
		public static void Reset()
		{
			Time.timeScale = 1f;
			Time.now = 0;
			Input.mousePosition = Vector3.zero;
			Input.keys.Clear();
			Input.mouseDown = false;
			pressed = pressing = null;
			releasing = false;
			Quitting = false;
			PlayerPrefs.prefs = null;
			AudioController.Reset();
			Holoville.HOTween.HOTween.tweens.Clear();
		}

		public static void Point(Vector3 position) { Input.mousePosition = position; }
		public static void PressKey(KeyCode key) { Input.keys.Add(key); }
		public static void Press(GameObject target) { pressing = target; }
		public static void Release(bool asButton) { releasing = true; releaseAsButton = asButton; }

		internal static void Load(string name)
		{
			foreach (var o in objects.ToArray()) DestroyNow(o);
			routines.Clear();
			timers.Clear();
			doomed.Clear();
			contacts.Clear();
			loading = true;
			try { SceneBuilder(name); }
			finally { loading = false; }
			foreach (var o in objects.ToArray())
			{
				if (ReferenceEquals(o.transform.parent, null)) Awaken(o);
			}
		}

		/// <summary>One frame: Start, FixedUpdate, physics, mouse, Update, coroutines, Invoke, tweens, destroys.</summary>
		public static void Frame()
		{
			frame++;
			// Each frame advances a fixed 0.02 s times timeScale and runs FixedUpdate exactly
			// once, whereas Unity measures real frame time and runs FixedUpdate on its own fixed
			// step, zero or more times a frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (var b in Live().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (var b in Live()) if (b.started && Alive(b)) Call(b, "FixedUpdate", null);
			Physics();
			Mouse();
			foreach (var b in Live()) if (b.started && Alive(b)) Call(b, "Update", null);
			foreach (var r in routines.ToArray())
			{
				if (!Alive(r.owner)) routines.Remove(r);
				else if (r.frame < frame && Time.now >= r.wakeAt && !Step(r)) routines.Remove(r);
			}
			foreach (var t in timers.ToArray())
			{
				if (Time.now < t.wakeAt) continue;
				timers.Remove(t);
				if (Alive(t.owner)) Call(t.owner, t.method, null);
			}
			Holoville.HOTween.HOTween.Step();
			foreach (var d in doomed.ToArray())
			{
				if (Time.now < d.Value) continue;
				doomed.Remove(d);
				DestroyNow(d.Key);
			}
			Input.keys.Clear();
			Input.mouseDown = false;
		}

		private static bool Alive(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }

		private static MonoBehaviour[] Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToArray();
		}

		/// <summary>
		/// Unity finds the pressed collider by a raycast from the mouse and sends OnMouseUpAsButton
		/// only when the release is over the same collider; here Press names the target and
		/// Release's flag decides.
		/// </summary>
		private static void Mouse()
		{
			if (pressing != null)
			{
				pressed = pressing;
				pressing = null;
				Input.mouseDown = true;
				Send(pressed, "OnMouseDown", null);
			}
			else if (pressed != null && !releasing)
			{
				Send(pressed, "OnMouseDrag", null);
			}
			if (releasing && pressed != null)
			{
				Send(pressed, "OnMouseUp", null);
				if (releaseAsButton) Send(pressed, "OnMouseUpAsButton", null);
				pressed = null;
			}
			releasing = false;
		}

		/// <summary>
		/// Unity follows Awake with OnEnable and calls OnDisable when an object goes inactive; this
		/// stub sends neither message.
		/// </summary>
		internal static void Awake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake", null);
		}

		/// <summary>Awakes the components of a live object and of its live children that have not woken.</summary>
		internal static void Awaken(GameObject o)
		{
			if (loading || !o.activeInHierarchy) return;
			foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!b.awoken && o.activeInHierarchy) Awake(b);
			}
			foreach (Transform child in o.transform) Awaken(child.gameObject);
		}

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) yield return f;
				}
			}
		}

		private static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (var t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			}
			return methods[key] = found;
		}

		private static bool Call(MonoBehaviour b, string name, object value)
		{
			var method = Method(b.GetType(), name);
			if (method == null) return false;
			try
			{
				method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (Exception e) when (e is TargetInvocationException || e is ArgumentException)
			{
				var error = e.InnerException ?? e;
				Debug.LogError(error.GetType().Name + ": " + error.Message + " in " + b.GetType().Name + "." + name);
			}
			return true;
		}

		/// <summary>Calls the named method on every component of a live object; true when one answered.</summary>
		internal static bool Send(GameObject o, string name, object value)
		{
			bool answered = false;
			foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!b.destroyed && o.activeInHierarchy && Call(b, name, value)) answered = true;
			}
			return answered;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		private static bool Step(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			var wait = r.body.Current as WaitForSeconds;
			r.wakeAt = Time.now + (wait != null ? wait.seconds : 0);
			r.frame = frame;
			return true;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			timers.Add(new Routine { owner = owner, method = method, wakeAt = Time.now + time });
		}

		internal static void Destroy(GameObject o, float time)
		{
			if (o) doomed.Add(new KeyValuePair<GameObject, double>(o, Time.now + time));
		}

		private static void DestroyNow(GameObject o)
		{
			if (o.destroyed) return;
			foreach (Transform child in o.transform) DestroyNow(child.gameObject);
			foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
			{
				if (b.awoken) Call(b, "OnDestroy", null);
			}
			o.destroyed = true;
			foreach (var c in o.components) c.destroyed = true;
			o.transform.destroyed = true;
			if (!ReferenceEquals(o.transform.parent, null)) o.transform.parent.children.Remove(o.transform);
			objects.Remove(o);
		}

		/// <summary>
		/// Copies a hierarchy: every component field by field, with each field that points into the copied
		/// hierarchy pointed at its copy. The copy is a new root named original.name + "(Clone)".
		/// </summary>
		internal static GameObject Copy(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				// Every field not marked NonSerialized is copied, private ones included. Unity's
				// Instantiate copies only serialized fields, so other private state starts fresh
				// in Unity but carries over here.
				foreach (var field in Fields(pair.Key.GetType()))
				{
					var value = field.GetValue(pair.Key);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped)) value = mapped;
					field.SetValue(pair.Value, value);
				}
			}
			return copy;
		}

		private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.angle = original.transform.angle;
			if (parent != null)
			{
				copy.transform.parent = parent;
				copy.transform.localPosition = original.transform.localPosition;
			}
			foreach (var c in original.components)
			{
				var clone = (Component)Activator.CreateInstance(c.GetType());
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in original.transform) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		private static Rigidbody2D Body(Collider2D c)
		{
			for (var t = c.transform; !ReferenceEquals(t, null); t = t.parent)
			{
				var body = t.gameObject.GetComponent<Rigidbody2D>();
				if (body != null) return body;
			}
			return null;
		}

		private static bool Live(Collider2D c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		/// <summary>
		/// Moves the bodies, then sends the trigger and collision messages of the collider pairs that
		/// overlap, where at least one collider belongs to a body, to each collider's object and its body's.
		/// </summary>
		private static void Physics()
		{
			foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToArray())
			{
				// Gravity is never applied, unlike Unity's Rigidbody2D, which pulls each body by
				// its gravityScale.
				body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
				body.velocity = body.velocity * Math.Max(0f, 1f - body.drag * Time.deltaTime);
			}
			var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(Live).ToArray();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D bodyA = Body(a), bodyB = Body(b);
					if ((bodyA == null && bodyB == null) || bodyA == bodyB || !Live(a) || !Live(b) || !Overlap(a, b)) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					bool trigger = a.isTrigger || b.isTrigger;
					// Colliding bodies are never pushed apart. OnCollisionStay2D and
					// OnCollisionExit2D, which Unity sends, are never sent here.
					if (!contacts.Contains(pair))
					{
						if (trigger) Both(a, bodyA, b, bodyB, "OnTriggerEnter2D", b, a);
						else Both(a, bodyA, b, bodyB, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject }, new Collision2D { gameObject = a.gameObject });
					}
					if (trigger) Both(a, bodyA, b, bodyB, "OnTriggerStay2D", b, a);
				}
			}
			foreach (var pair in contacts.Where(p => !now.Contains(p)))
			{
				if (Live(pair.Item1) && Live(pair.Item2) && (pair.Item1.isTrigger || pair.Item2.isTrigger))
				{
					Both(pair.Item1, Body(pair.Item1), pair.Item2, Body(pair.Item2), "OnTriggerExit2D", pair.Item2, pair.Item1);
				}
			}
			contacts = now;
		}

		private static void Both(Collider2D a, Rigidbody2D bodyA, Collider2D b, Rigidbody2D bodyB, string message, object toA, object toB)
		{
			Send(a.gameObject, message, toA);
			if (bodyA != null && bodyA.gameObject != a.gameObject) Send(bodyA.gameObject, message, toA);
			Send(b.gameObject, message, toB);
			if (bodyB != null && bodyB.gameObject != b.gameObject) Send(bodyB.gameObject, message, toB);
		}

		/// <summary>
		/// Only axis-aligned boxes of HalfSize are compared, with rotation ignored, unlike Unity's
		/// shape-based contacts.
		/// </summary>
		private static bool Overlap(Collider2D a, Collider2D b)
		{
			Vector3 pa = a.transform.position, pb = b.transform.position;
			Vector2 ha = a.HalfSize(), hb = b.HalfSize();
			return Math.Abs(pa.x - pb.x) < ha.x + hb.x && Math.Abs(pa.y - pb.y) < ha.y + hb.y;
		}
	}
}
