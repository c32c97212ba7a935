// Stand-ins (not the originals): the UnityScript runtime's list, and the engine's standard fog image
// effect, of which the scripts use only the density.
using System.Collections.Generic;
using UnityEngine;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items;

		public Array() { items = new List<object>(); }
		Array(IEnumerable<object> values) { items = new List<object>(values); }

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }

		public static implicit operator Array(string[] values) { return new Array(values); }
	}
}

public class GlobalFog : MonoBehaviour
{
	public float globalDensity = 1;
}
