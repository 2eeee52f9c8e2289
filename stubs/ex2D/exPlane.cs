// Stand-in for the ex2D GUI kit: the base of its drawn planes. State only; nothing is drawn.
using UnityEngine;

// Menu_Common and Menu_Friend name the kit's namespace in a using line, with no members in use.
namespace ex2D {}

public class exPlane : MonoBehaviour {
	// Applies changed size fields at once; with no drawing there is nothing to rebuild.
	public void Commit() {}
}
