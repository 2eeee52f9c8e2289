/*
 * Without opening a dialog, this step hides the trigger, sets Tutorial status, turns enemy
 * spawning back on and hides NextButton. Each frame it eases the camera and its parent toward
 * identity rotation. Once the first enemy has spent over a second in Fight, it halts that enemy's
 * animation and coroutines, shows NextButton and keeps restarting Alert.
 */
using UnityEngine;

public class TutorialStep3_1 : TutorialStep {
    public GameObject NextButton;
    float   time = 0;
    bool stoped = false;
    public override void OnStart() {
        GUIManager.GetMenu<Menu_GameFace>().Trigger.gameObject.SetActive(false);
        GameManager.Status = GameStatus.Tutorial;
        EL_Singleton<EnemyGenerator>.GetInstance().enabled = true;
        NextButton.SetActive(false);
    }
    void Update() {
        // Lerp by deltaTime × 5 closes about 8% of the remaining angle per frame at 60 fps, so the
        // camera settles gradually instead of snapping.
        EL_Singleton<PlayerController>.GetInstance().Player.Camera.transform.localRotation = Quaternion.Lerp(EL_Singleton<PlayerController>.GetInstance().Player.Camera.transform.localRotation, Quaternion.identity, Time.deltaTime * 5);
        EL_Singleton<PlayerController>.GetInstance().Player.Camera.transform.parent.localRotation = Quaternion.Lerp(EL_Singleton<PlayerController>.GetInstance().Player.Camera.transform.parent.localRotation, Quaternion.identity, Time.deltaTime * 5);

        if (EL_Singleton<EnemyGenerator>.GetInstance().Enemies.Count > 0) {
            if (EL_Singleton<EnemyGenerator>.GetInstance().Enemies[0].AI.ModelAnimation.IsPlaying("Fight")) {
                time += Time.deltaTime;
                if (time > 1f) {
                    EL_Singleton<EnemyGenerator>.GetInstance().Enemies[0].AI.ModelAnimation.Stop();
                    EL_Singleton<EnemyGenerator>.GetInstance().Enemies[0].AI.StopAllCoroutines();
                    stoped = true;
                    NextButton.SetActive(true);
                }
            }
            if (stoped && !EL_Singleton<EnemyGenerator>.GetInstance().Enemies[0].animation.IsPlaying("Alert")) {
                EL_Singleton<EnemyGenerator>.GetInstance().Enemies[0].animation.Play("Alert");
            }
        }
    }
}
