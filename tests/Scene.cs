using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds a small scene of the real scripts on the engine stand-in, from an empty one, and
// fails if a script threw on the way.
public abstract class Scene : IDisposable
{
	protected Scene() { Engine.Clear(); }
	public void Dispose() { Assert.Empty(Engine.Errors); }

	protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	protected static T Make<T>(float x = 0, float y = 0, float z = 0, string tag = "Untagged") where T : Component
	{
		return Make(typeof(T).Name, x, y, z, tag).AddComponent<T>();
	}

	// A box collider of the given size centred at the point.
	protected static BoxCollider Box(float x, float y, float z, float size = 1, string tag = "Untagged", int layer = 0)
	{
		BoxCollider box = Make<BoxCollider>(x, y, z, tag);
		box.size = new Vector3(size, size, size);
		box.gameObject.layer = layer;
		return box;
	}

	protected static LayerMask Mask(int value) { return new LayerMask { value = value }; }

	protected static void Run(int frames = 1, float deltaTime = 0.1f)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame(deltaTime);
	}

	// Down for one frame, then up for one.
	protected static void Press(string key)
	{
		Engine.SetKey(key, true);
		Run();
		Engine.SetKey(key, false);
		Run();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static string[] Texts() { return Engine.Drawn.Select(d => d.text ?? d.texture).ToArray(); }
}
