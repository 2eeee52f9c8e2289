// Stand-in for the ex2D GUI kit: a line of text drawn with a sprite font.
public class exSpriteFont : exSpriteBase {
	public string text = "";
}
