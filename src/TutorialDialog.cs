/*
 * Opens a dialog box. With ShowAnimation, the content is hidden while iTween grows the border
 * width from 0 to 400 over one second through OnSizeUpdate, then OnOpend shows it. Otherwise the
 * content shows at once.
 */
using UnityEngine;

public class TutorialDialog : MonoBehaviour {
    public exSpriteBorder   Dialog;
    public GameObject       Content;
    public bool             ShowAnimation = false;
	public void Open () {
        Dialog = GetComponent<exSpriteBorder>();
        if (ShowAnimation) {
            Content.SetActive(false);
            Dialog.width = 0;
            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 400, "time", 1, "onupdate", "OnSizeUpdate", "oncomplete", "OnOpend"));
        } else {
            OnOpend();
        }
	}
    void OnOpend() {
        Content.SetActive(true);
    }
    public void Close() { }
    public void OnSizeUpdate(float width) {
        Dialog.width = width;
    }
}
