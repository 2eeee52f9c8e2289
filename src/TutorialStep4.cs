/*
 * Opens its dialog, then shows the game face's bomb button and selector again.
 */
using UnityEngine;

public class TutorialStep4 : TutorialStep {
	
    public override void OnStart() {
        base.OnStart();
        GUIManager.GetMenu<Menu_GameFace>().BombButton.gameObject.SetActive(true);
        GUIManager.GetMenu<Menu_GameFace>().Selector.gameObject.SetActive(true);
    }
}
