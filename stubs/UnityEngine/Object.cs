// Stand-in for Unity's UnityEngine (not Unity's code): objects, components and the 2D transform that the
// game's scripts call. A destroyed object equals null and converts to false, as in Unity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (!a || !b) ? (!a && !b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && !this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be instantiated here; Unity also takes a component and returns
			// the matching component of the copy.
			var copy = Engine.Copy((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awaken(copy);
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		/// <summary>
		/// Destroying a component does nothing here, because the cast gives null, whereas Unity
		/// removes that component.
		/// </summary>
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj as GameObject, t); }
		public override string ToString() { return name; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string message, object value, SendMessageOptions options) { gameObject.SendMessage(message, value, options); }
	}

	public class MonoBehaviour : Component
	{
		[System.NonSerialized] internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			foreach (var field in Engine.Fields(typeof(T)))
			{
				if (field.FieldType == typeof(string) && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && field.GetValue(component) == null)
				{
					field.SetValue(component, "");
				}
			}
			components.Add(component);
			var behaviour = component as MonoBehaviour;
			if (behaviour != null && !Engine.loading && activeInHierarchy)
			{
				Engine.Awake(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			if (activeInHierarchy)
			{
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform)
				{
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
				}
			}
			return found.ToArray();
		}

		public void SetActive(bool value)
		{
			bool wasLive = activeInHierarchy;
			activeSelf = value;
			if (!wasLive && activeInHierarchy)
			{
				Engine.Awaken(this);
			}
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SendMessage(string message) { SendMessage(message, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string message, SendMessageOptions options) { SendMessage(message, null, options); }
		public void SendMessage(string message, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, message, value) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + message + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			// Names are matched whole here, while Unity's GameObject.Find also accepts a
			// slash-separated path.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	/// <summary>
	/// 2D: local position, local scale and a z rotation. The world position is the parent's plus the
	/// local one; setting parent keeps the world position.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal float angle;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				var world = position;
				if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
				parentTransform = value;
				if (!ReferenceEquals(value, null)) value.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			// Parent scale and rotation do not move children here, as they do in Unity.
			get { return ReferenceEquals(parent, null) ? localPosition : parent.position + localPosition; }
			set { localPosition = ReferenceEquals(parent, null) ? value : value - parent.position; }
		}

		private float worldAngle { get { return (ReferenceEquals(parent, null) ? 0f : parent.worldAngle) + angle; } }
		public Quaternion rotation
		{
			get { return Quaternion.Euler(new Vector3(0, 0, worldAngle)); }
			set { angle = value.z - worldAngle + angle; }
		}
		public Vector3 localEulerAngles { get { return new Vector3(0, 0, ((angle % 360f) + 360f) % 360f); } }
		public Vector3 up
		{
			get
			{
				double radians = worldAngle * System.Math.PI / 180.0;
				return new Vector3((float)-System.Math.Sin(radians), (float)System.Math.Cos(radians), 0);
			}
		}

		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
		public void Rotate(Vector3 axis, float degrees) { angle += axis.z * degrees; }
		/// <summary>
		/// The x and y angles are dropped, where Unity would turn the object out of the plane.
		/// </summary>
		public void Rotate(float x, float y, float z) { angle += z; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
