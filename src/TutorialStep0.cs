/*
 * Opens its dialog, then hides the game face's trigger, bomb button and selector and switches the
 * enemy generator off.
 */
using UnityEngine;

public class TutorialStep0 : TutorialStep {
    public override void OnStart() {
        base.OnStart();
        GUIManager.GetMenu<Menu_GameFace>().Trigger.gameObject.SetActive(false);
        GUIManager.GetMenu<Menu_GameFace>().BombButton.gameObject.SetActive(false);
        GUIManager.GetMenu<Menu_GameFace>().Selector.gameObject.SetActive(false);
        EL_Singleton<EnemyGenerator>.GetInstance().enabled = false;
    }

}
