// Stand-in for the ex2D GUI kit: an atlas asset; only the names of its sprites, in index order.
using System.Collections.Generic;
using UnityEngine;

public class exAtlas : ScriptableObject {
	public List<string> names = new List<string>();

	// Index of the sprite with that name, or -1.
	public int GetIndexByName(string name) {
		return names.IndexOf(name);
	}
}
