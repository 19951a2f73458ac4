// Stand-in for the Unity engine: objects, components, the transform hierarchy and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();

		public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Host.Clone(original, position, rotation);
		public static void Destroy(Object o) { if (o) Host.destroyQueue.Add(o); }
		public static void DontDestroyOnLoad(Object o) { Host.Root(o is Component c ? c.gameObject : (GameObject)o).persistent = true; }
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool prefab, persistent;
		[NonSerialized] bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject => this;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Host.all.Add(this);
			Host.version++;
			foreach (Type t in types)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			bool was = active;
			active = value;
			Host.version++;
			if (value && !was) Host.Wake(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			if (!Host.building) Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default;
			object c = GetComponent(typeof(T));
			if (c != null) return (T)c;
			foreach (Transform child in transform)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default;
		}
		internal IEnumerable<T> GetComponents<T>() => components.OfType<T>().ToList();

		/// <summary>
		/// The whole name is compared, so a name holding '/' is not read as a path through the
		/// hierarchy, unlike in Unity.
		/// </summary>
		public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name);
		/// <summary>
		/// Any tag is compared as a plain string, so a tag that is not defined gives null here,
		/// unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Host.Live().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.tag == tag).ToArray();

		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Host.Send(this, method, value, options, false);
		public void SendMessage(string method, SendMessageOptions options) => Host.Send(this, method, null, options, false);
		public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Host.Send(this, method, value, options, true);
		public void BroadcastMessage(string method, SendMessageOptions options) => Host.Send(this, method, null, options, true);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type t) => go.GetComponent(t);
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(method, value, options);
		public void SendMessage(string method, SendMessageOptions options) => go.SendMessage(method, options);
		public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(method, value, options);
		public void BroadcastMessage(string method, SendMessageOptions options) => go.BroadcastMessage(method, options);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so changing it calls no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		public void Invoke(string method, float time) => Host.invokes.Add(new Host.Invocation { owner = this, method = method, due = Time.time + time, repeat = -1 });
		public void InvokeRepeating(string method, float time, float repeat) => Host.invokes.Add(new Host.Invocation { owner = this, method = method, due = Time.time + time, repeat = repeat });
		public void CancelInvoke(string method) => Host.invokes.RemoveAll(i => i.owner == this && i.method == method);
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.Routine r = new Host.Routine { owner = this, body = routine };
			if (Host.Advance(r)) Host.routines.Add(r);
			return new Coroutine();
		}
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}

		internal void SetParentLocal(Transform value)
		{
			parentT?.children.Remove(this);
			parentT = value;
			Host.version++;
			value?.children.Add(this);
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
			set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(localRotation) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		public void Translate(Vector3 v) { position += rotation * v; }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		/// <summary>
		/// This reads and writes the x and y of localPosition, while Unity measures
		/// anchoredPosition from the anchors, so the two agree only when the anchor point sits at
		/// the parent's pivot.
		/// </summary>
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
	}
}
