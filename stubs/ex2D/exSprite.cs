// Stand-in for the ex2D GUI kit: a sprite showing one named element of an atlas.
public class exSprite : exSpriteBase {
	public exAtlas atlas;
	public int index;

	public void SetSprite(exAtlas newAtlas, int newIndex, bool useTextureOffset) {
		atlas = newAtlas;
		index = newIndex;
	}
}
