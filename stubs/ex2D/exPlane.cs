// Stand-in for the ex2D GUI kit: the base of its drawn planes. State only; nothing is drawn.
using UnityEngine;

// Menu_Common and Menu_Friend name the kit's namespace in a using line; a namespace needs a type to exist.
namespace ex2D {
	internal static class NamespaceMarker {}
}

public class exPlane : MonoBehaviour {
	// Applies changed size fields at once; with no drawing there is nothing to rebuild.
	public void Commit() {}
}
