/*
 * Shows the game face trigger and moves it to 10 units below the tutorial's z, restoring its old
 * position in OnEnd. While the game is Playing, each touch in its Ended phase whose GUI camera ray
 * hits a collider tagged Trigger is counted. The second such touch advances the tutorial and
 * deactivates this step.
 */
using UnityEngine;

public class TutorialStep2 : TutorialStep {
    Vector3     oldPos;
    Vector3     pos;
    Collider    Trigger;
    int     count;
    public override void OnStart() {
        base.OnStart();
        GUIManager.GetMenu<Menu_GameFace>().Trigger.gameObject.SetActive(true);

        oldPos = pos = GUIManager.GetMenu<Menu_GameFace>().Trigger.transform.position;
        pos.z = Tutorial.GetInstance().transform.position.z - 10;
        GUIManager.GetMenu<Menu_GameFace>().Trigger.transform.position = pos;
    }
	// Update is called once per frame
	void Update () {
        // Reapplied every frame, so the trigger stays at the tutorial depth.
        GUIManager.GetMenu<Menu_GameFace>().Trigger.transform.position = pos;
        Trigger = null;
        if (GameManager.Status == GameStatus.Playing) {


            for (int i = 0; i < Input.touchCount; ++i) {
                TouchPhase state = TouchPhase.Stationary;
                Vector2 currentInputPosition = Vector2.zero;
                state = Input.GetTouch(i).phase;
                currentInputPosition = Input.GetTouch(i).position;
                RaycastHit hit;
                Ray ray = EL_Singleton<GUIManager>.GetInstance().GUICamera.ScreenPointToRay(currentInputPosition);
                if (Physics.Raycast(ray, out hit, float.MaxValue)
                    && hit.collider.tag == "Trigger" && state == TouchPhase.Ended) {

                    count++;
                    // A single ended tap is not enough; the count passes 1 only on the second.
                    if (count > 1) {
                        Tutorial.MoveNext();
                        gameObject.SetActive(false);
                    }
                }
            }
        }
	}
    public override void OnEnd() {
        base.OnEnd();
        GUIManager.GetMenu<Menu_GameFace>().Trigger.transform.position = oldPos;
    }
}
