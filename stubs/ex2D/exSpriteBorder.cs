// Stand-in for the ex2D GUI kit: a stretchable bordered sprite (gauges, dialog frames).
public class exSpriteBorder : exSpriteBase {
	public float width;
	public float height;
}
