/*
 * On Start, sets a sibling exSpriteFont's text to the GameString entry keyed by this GameObject's
 * name. Import(string) can set other text later, and each method does nothing without the font.
 */
using UnityEngine;

public class TextImporter : MonoBehaviour {

    exSpriteFont mExSpriteFont;
    void Start() {
        mExSpriteFont = GetComponent<exSpriteFont>();
        Import();
    }

    public void Import() {
        Import(GameString.GetString(gameObject.name));
    }

    public void Import(string value) {
        if (mExSpriteFont != null) {
            mExSpriteFont.text = value;
        }
    }
    public string GetText() {
        if (mExSpriteFont != null) {
            return mExSpriteFont.text;
        }
        return string.Empty;
    }
}
