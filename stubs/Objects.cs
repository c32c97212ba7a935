// Stand-in for the game engine (not the engine): objects, game objects, components, behaviours and
// transforms. The scene, messages and lifecycle that drive them live in Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Gone(Object o) { return (object)o == null || o.destroyed; }

		// A destroyed object compares equal to null and tests false, as in the engine.
		public static implicit operator bool(Object o) { return !Gone(o); }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Engine.Copy(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Copy(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.Doom(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		readonly Transform body;
		string tagName = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			body = new Transform();
			body.gameObject = this;
			components.Add(body);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return body; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return tagName; } set { tagName = value; } }
		public int layer;
		public bool activeSelf { get; internal set; } = true;

		// In the scene, active up its whole hierarchy, not destroyed and not part of a prefab.
		internal bool live
		{
			get
			{
				for (Transform t = body; t != null; t = t.parent)
					if (!t.gameObject.activeSelf || t.gameObject.destroyed || t.parent == null && t.gameObject.prefab)
						return false;
				return true;
			}
		}

		/// <summary>
		/// Only sets the flag that live reads up the hierarchy; Unity's SetActive also calls
		/// OnEnable or OnDisable on the object's behaviours.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Serialize(c);
			if (Engine.inFrame && live)
				Engine.Awake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		// The name of the component's class or of one it derives from.
		public Component GetComponent(string type)
		{
			return components.Find(c =>
			{
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type)
						return true;
				return false;
			});
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, options); }

		// This object and every child below it.
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Engine.Send(this, methodName, null, options);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.BroadcastMessage(methodName, options);
		}

		/// <summary>
		/// Matches the whole name only; Unity's Find also accepts a path with '/' separators to
		/// search down a hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.Find(o => o.live && o.name == name); }
		public static GameObject FindWithTag(string tag) { return Engine.objects.Find(o => o.live && o.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.FindAll(o => o.live && o.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }

		// A copy for Instantiate: fields copied, engine state fresh. Parts that must not be shared
		// are copied by Copied.
		internal Component Clone(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.awoken = c.started = c.destroyed = false;
			c.Copied();
			return c;
		}
		internal virtual void Copied() {}
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.Cancel(this); }
	}

	public class Transform : Component
	{
		Vector3 place;
		Quaternion turn = Quaternion.identity;
		Vector3 size = Vector3.one;
		Transform above;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() {}

		public Vector3 localPosition { get { return place; } set { place = value; } }
		public Quaternion localRotation { get { return turn; } set { turn = value; } }
		public Vector3 localScale { get { return size; } set { size = value; } }
		public Vector3 localEulerAngles { get { return turn.eulerAngles; } set { turn = Quaternion.Euler(value); } }

		/// <summary>
		/// Internal here, while Unity's Transform exposes lossyScale publicly.
		/// </summary>
		internal Vector3 lossyScale { get { return above == null ? size : Vector3.Scale(above.lossyScale, size); } }

		public Vector3 position
		{
			get { return above == null ? place : above.TransformPoint(place); }
			set { place = above == null ? value : above.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return above == null ? turn : above.rotation * turn; }
			set { turn = above == null ? value : Quaternion.Inverse(above.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return above; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (above != null)
					above.children.Remove(this);
				above = value;
				if (above != null)
					above.children.Add(this);
				position = p;
				rotation = r;
				Vector3 scale = above == null ? Vector3.one : above.lossyScale;
				size = new Vector3(s.x / scale.x, s.y / scale.y, s.z / scale.z);
			}
		}
		internal void Attach(Transform parent)
		{
			above = parent;
			parent.children.Add(this);
		}
		public Transform root { get { return above == null ? this : above.root; } }

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray())
				child.parent = null;
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position), s = lossyScale;
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		// Along and about the object's own axes.
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulerAngles) { turn = turn * Quaternion.Euler(eulerAngles); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target.position - position, worldUp); }
	}
}
