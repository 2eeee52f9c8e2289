/*
 * Hides the game face trigger without calling the base method, so no dialog opens.
 */
using UnityEngine;

public class TutorialStep3 : TutorialStep {
    public override void OnStart() {
        GUIManager.GetMenu<Menu_GameFace>().Trigger.gameObject.SetActive(false);
    }
}
