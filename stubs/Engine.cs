// Stand-in for the game engine (not the engine): the host side that builds and runs a scene frame by
// frame, and the engine's time, input, screen, application, preferences, resources and log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	// What one OnGUI draw call recorded: its kind (Label, Box, DrawTexture), place, text or texture name
	// and the GUI colour at the time.
	public class Drawing
	{
		public string kind, text, texture;
		public Rect rect;
		public Color color;
	}

	public static class Engine
	{
		class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool inFrame;
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int? levelToLoad;

		// The host's readback: this frame's GUI draws, the levels asked for, URLs opened, Quit calls and
		// exceptions that scripts threw (logged and passed over, as the engine does).
		public static readonly List<Drawing> Drawn = new List<Drawing>();
		public static readonly List<int> LevelLoads = new List<int>();
		public static readonly List<string> OpenedURLs = new List<string>();
		public static int Quits;
		public static readonly List<Exception> Errors = new List<Exception>();
		// Builds the scene of a level that Application.LoadLevel asks for, once the old one is gone.
		public static Action<int> LevelLoader;

		// A GameObject kept out of the scene until Instantiate copies it in.
		public static GameObject Prefab(string name) { return new GameObject(name) { prefab = true }; }

		// Keys by the engine's names ("return", "escape", "q", "1") and buttons ("Fire1").
		public static void SetKey(string name, bool down)
		{
			if (down)
				Input.held.Add(name);
			else
				Input.held.Remove(name);
		}
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }

		// An empty scene with no timers; time and input at zero.
		public static void Clear()
		{
			foreach (GameObject o in objects.ToArray())
				Wipe(o);
			objects.Clear();
			timers.Clear();
			doomed.Clear();
			touching.Clear();
			Drawn.Clear();
			LevelLoads.Clear();
			OpenedURLs.Clear();
			Errors.Clear();
			Quits = 0;
			levelToLoad = null;
			LevelLoader = null;
			Time.Reset();
			Input.held.Clear();
			Input.before.Clear();
			Input.axes.Clear();
			Input.mousePosition = Vector3.zero;
			Screen.width = 1024;
			Screen.height = 768;
			Screen.showCursor = true;
			Screen.lockCursor = Screen.fullScreen = false;
			Application.loadedLevel = 0;
			PlayerPrefs.values.Clear();
			GUI.color = Color.white;
			Random.seed = 0;
		}

		// One frame in the engine's order.
		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			inFrame = true;
			foreach (Component c in Live())
				if (!c.awoken)
					Awake(c);
			foreach (Component c in Live())
				if (!c.started && Alive(c))
				{
					c.started = true;
					Call(c, "Start", null);
				}
			Triggers();
			Each("Update");
			RunTimers();
			Each("LateUpdate");
			Drawn.Clear();
			Each("OnGUI");
			inFrame = false;
			Sweep();
			Input.before = new HashSet<string>(Input.held);
		}

		static List<Component> Live()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject o in objects.ToArray())
				if (o.live)
					all.AddRange(o.components);
			return all;
		}

		static bool Alive(Component c) { return !c.destroyed && c.gameObject.live; }

		static void Each(string method)
		{
			foreach (Component c in Live())
				if (c.started && Alive(c))
					Call(c, method, null);
		}

		internal static void Awake(Component c)
		{
			c.awoken = true;
			Call(c, "Awake", null);
		}

		// Unity's serializer leaves no public array or string field of a script null.
		internal static void Serialize(Component c)
		{
			if (!(c is MonoBehaviour))
				return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) != null)
					continue;
				else if (f.FieldType.IsArray)
					f.SetValue(c, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType == typeof(string))
					f.SetValue(c, "");
		}

		// A method of the script, public or not, taking no value or one.
		static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found))
				return found;
			for (Type t = type; found == null && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
						found = m;
			return methods[(type, name)] = found;
		}

		// Calls the method if the component has it; a number is converted to the parameter's type.
		static bool Call(Component c, string name, object value)
		{
			MethodInfo m = c is MonoBehaviour ? Method(c.GetType(), name) : null;
			if (m == null)
				return false;
			try
			{
				ParameterInfo[] p = m.GetParameters();
				object[] args = null;
				if (p.Length == 1)
				{
					Type t = p[0].ParameterType;
					if (value == null && t.IsValueType)
						value = Activator.CreateInstance(t);
					else if (value is IConvertible && t.IsPrimitive)
						value = Convert.ChangeType(value, t);
					args = new[] { value };
				}
				m.Invoke(c, args);
			}
			catch (Exception e)
			{
				Exception cause = e is TargetInvocationException ? e.InnerException : e;
				Errors.Add(cause);
				Debug.LogError(cause);
			}
			return true;
		}

		internal static void Send(GameObject o, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			if (o.live)
				foreach (Component c in o.components.ToArray())
					received |= !c.destroyed && Call(c, name, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Schedule(MonoBehaviour owner, string method, float delay, float rate)
		{
			timers.Add(new Timer { owner = owner, method = method, due = Time.time + delay, rate = rate });
		}

		internal static void Cancel(MonoBehaviour owner) { timers.RemoveAll(t => t.owner == (object)owner); }

		// Each due timer runs once a frame, earliest first; a repeating one comes due again after its rate.
		static void RunTimers()
		{
			List<Timer> due = timers.FindAll(t => t.due <= Time.time);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Timer t in due)
			{
				if (t.owner.destroyed)
					timers.Remove(t);
				if (!timers.Contains(t) || !Alive(t.owner))
					continue;
				if (t.rate > 0)
					t.due += t.rate;
				else
					timers.Remove(t);
				Call(t.owner, t.method, null);
			}
		}

		static void Triggers()
		{
			List<Collider> all = Physics.Colliders(-1);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all)
				foreach (Collider b in all)
					if (a != b && (a.isTrigger || b.isTrigger) && a.Overlaps(b))
					{
						now.Add((a, b));
						if (!touching.Contains((a, b)))
							Send(a.gameObject, "OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					}
			touching = now;
		}

		internal static void Doom(Object obj, float delay)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		// Destroys what is due, then swaps in the level that was asked for.
		static void Sweep()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time)
				{
					doomed.Remove(d);
					DestroyNow(d.Key);
				}
			if (levelToLoad == null)
				return;
			Application.loadedLevel = levelToLoad.Value;
			levelToLoad = null;
			if (LevelLoader == null)
				return;
			foreach (GameObject o in objects.ToArray())
				if (!o.transform.root.gameObject.prefab)
					DestroyNow(o);
			LevelLoader(Application.loadedLevel);
		}

		internal static void Load(int level)
		{
			LevelLoads.Add(level);
			levelToLoad = level;
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			Component c = obj as Component;
			if (c != null && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject o = obj as GameObject ?? c.gameObject;
			if (o.transform.parent != null)
				o.transform.parent.children.Remove(o.transform);
			Wipe(o);
		}

		static void Wipe(GameObject o)
		{
			o.destroyed = true;
			objects.Remove(o);
			foreach (Component c in o.components)
				c.destroyed = true;
			foreach (Transform child in o.transform.children)
				Wipe(child.gameObject);
		}

		// Instantiate: the object with its children and components; fields that point into the
		// copied tree point at the copies.
		internal static Object Copy(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
			foreach (Object o in map.Values)
				if (o is Component)
					Remap((Component)o, map);
			if (inFrame)
				foreach (Object o in map.Values)
					if (o is Component && ((Component)o).gameObject.live)
						Awake((Component)o);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject o = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			map[source] = o;
			map[source.transform] = o.transform;
			if (parent != null)
				o.transform.Attach(parent);
			o.transform.localPosition = source.transform.localPosition;
			o.transform.localRotation = source.transform.localRotation;
			o.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component k = c.Clone(o);
					o.components.Add(k);
					map[c] = k;
				}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, o.transform, map);
			return o;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					Object copy;
					if (value is Object && map.TryGetValue((Object)value, out copy))
						f.SetValue(c, copy);
					else if (value is Object[])
					{
						Object[] list = (Object[])((Object[])value).Clone();
						for (int i = 0; i < list.Length; i++)
							if ((object)list[i] != null && map.TryGetValue(list[i], out copy))
								list[i] = copy;
						f.SetValue(c, list);
					}
				}
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1;

		// Game time moves by the frame's time scaled by timeScale; real time by the frame's time.
		internal static void Advance(float frame)
		{
			frameCount++;
			deltaTime = smoothDeltaTime = frame * timeScale;
			time += deltaTime;
			realtimeSinceStartup += frame;
		}

		internal static void Reset()
		{
			time = deltaTime = smoothDeltaTime = realtimeSinceStartup = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	public enum KeyCode
	{
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		Q, G, Escape, Return
	}

	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> before = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }

		// The engine's key names: "0" to "9", "[0]" to "[9]" on the keypad, and lower case for the rest.
		static string Name(KeyCode key)
		{
			if (key <= KeyCode.Alpha9)
				return ((int)key).ToString();
			if (key <= KeyCode.Keypad9)
				return "[" + (key - KeyCode.Keypad0) + "]";
			return key.ToString().ToLowerInvariant();
		}

		// Down and Up hold for the one frame after the change.
		public static bool GetKey(KeyCode key) { return held.Contains(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKeyDown(string name) { return held.Contains(name) && !before.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(Name(key)) && before.Contains(Name(key)); }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return GetKeyDown(name); }

		public static float GetAxis(string name)
		{
			float value;
			return axes.TryGetValue(name, out value) ? value : 0;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static bool showCursor { get; set; } = true;
		public static bool lockCursor { get; set; }
		public static bool fullScreen { get; set; }
	}

	// Recorded, not carried out: the load happens at the end of the frame through Engine.LevelLoader.
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Engine.Load(index); }
		public static void Quit() { Engine.Quits++; }
		public static void OpenURL(string url) { Engine.OpenedURLs.Add(url); }
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		// Resources/<path>.txt beside the running program, or null when there is none.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return systemTypeInstance == typeof(TextAsset) && File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	// Log lines print; lines and rays are drawn nowhere.
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		internal static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end) {}
		public static void DrawLine(Vector3 start, Vector3 end, Color color) {}
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {}
	}
}
