// Stand-in for the game engine (not the engine): the camera's projections on the screen, and GUI,
// sound, animation, lights, lines, materials and particles recorded instead of drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// A perspective camera on Screen.width x Screen.height; fieldOfView is vertical, in degrees.
	public class Camera : Component
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				GameObject o = Engine.objects.Find(g => g.live && g.tag == "MainCamera" && g.GetComponent<Camera>() != null);
				return o == null ? null : o.GetComponent<Camera>();
			}
		}

		float Height() { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
		float Aspect() { return (float)Screen.width / Screen.height; }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = Height() * p.z;
			return new Vector3(0.5f + p.x / (h * Aspect()) / 2, 0.5f + p.y / h / 2, p.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z); }
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }

		// The point position.z in front of the camera.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = Height() * position.z;
			return transform.TransformDirection(new Vector3((position.x - 0.5f) * 2 * h * Aspect(), (position.y - 0.5f) * 2 * h, position.z)) + transform.position;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			// The ray starts at the camera's position; Unity starts it on the near clip plane.
			Vector3 point = ViewportToWorldPoint(ScreenToViewportPoint(new Vector3(position.x, position.y, 1)));
			return new Ray(transform.position, point - transform.position);
		}
	}

	public class GUIStyle {}
	public class Font : Object {}

	public class GUIContent
	{
		public static GUIContent none = new GUIContent();
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	// Each call adds to Engine.Drawn.
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;

		internal static void Record(string kind, Rect rect, string text, Texture texture)
		{
			Engine.Drawn.Add(new Drawing { kind = kind, rect = rect, text = text, texture = texture ? texture.name : null, color = color });
		}

		public static void Label(Rect position, string text) { Record("Label", position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null); }
		public static void Label(Rect position, Texture image) { Record("Label", position, null, image); }
		public static void Box(Rect position, GUIContent content) { Record("Box", position, null, null); }
		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, null, image); }
	}

	// A label inside an area is recorded with the area's rect.
	public static class GUILayout
	{
		static readonly Stack<Rect> areas = new Stack<Rect>();

		public static void BeginArea(Rect screenRect) { areas.Push(screenRect); }
		public static void EndArea() { areas.Pop(); }
		public static void Label(string text, GUIStyle style) { GUI.Record("Label", areas.Count > 0 ? areas.Peek() : new Rect(), text, null); }
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	// Plays nothing: isPlaying holds from Play to Stop.
	public class AudioSource : Component
	{
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
	}

	// Playing a clip names it; its state is made the first time it is played.
	public class Animation : Component, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		string playing;

		public void Play(string animation)
		{
			if (!states.Exists(s => s.name == animation))
				states.Add(new AnimationState { name = animation });
			playing = animation;
		}
		/// <summary>
		/// Stays true until another clip is played; in Unity it turns false once the clip ends or
		/// is stopped.
		/// </summary>
		public bool IsPlaying(string name) { return playing == name; }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		internal override void Copied() { states = states.ConvertAll(s => new AnimationState { name = s.name, speed = s.speed }); }
	}

	public class Light : Component
	{
		public float intensity = 1;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader; Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();

		public Material(Shader shader) { this.shader = shader; }
		internal Material(Material source) : this(source.shader)
		{
			color = source.color;
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0, 0); }
		public Vector2 GetTextureScale(string propertyName) { Vector2 v; return scales.TryGetValue(propertyName, out v) ? v : new Vector2(1, 1); }
	}

	// Each renderer has its own material.
	public class Renderer : Component
	{
		Material own;

		public Material material
		{
			get { return own ?? (own = new Material((Shader)null)); }
			set { own = value; }
		}

		internal override void Copied()
		{
			if (own != null)
				own = new Material(own);
		}
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;
		public Color startColor, endColor;

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}
		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }

		internal override void Copied()
		{
			base.Copied();
			positions = (Vector3[])positions.Clone();
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	// Emit adds to emitted; Stop sets isStopped.
	public class ParticleSystem : Component
	{
		public int emitted;
		public bool isStopped;

		public void Emit(int count)
		{
			emitted += count;
			isStopped = false;
		}
		public void Stop() { isStopped = true; }
	}
}
