// Stand-in for the ex2D GUI kit: the common base of sprites, sprite fonts and borders.
using UnityEngine;

public class exSpriteBase : exPlane {
	public Color color = new Color(1f, 1f, 1f, 1f);
}
