/*
 * Runs the tutorial as a list of TutorialStep objects behind one static instance. Startup spawns
 * it from Resources under the GUI manager when it is not yet completed, rewrites the first stage's
 * spawners, and opens the current step after a delay. MoveNext, called by steps or the Next
 * button, ends the current step and opens the next. After the last step it records completion,
 * resumes play and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial : EX2D_GUIController {
    public TutorialStep[]   Steps;
    public int              CurrentStep = 0;

    static Tutorial  tutorial;
    public static bool      IsRunning = false;
    void Start() {

        tutorial = this;
    }

    static Dictionary<string, int> hu;
    public static Tutorial GetInstance() {
        return tutorial;
    }
    public static bool Startup(){
        return Startup(3f);
    }
    /// <summary>
    /// <returns>true : tutorial is running, false: tutorial completed</returns>
    /// </summary>
    public static bool Startup(float delay) {
        // Runs when the Tutorial pref is still 0, which is also what an unsaved pref returns, or
        // when Property.Tutorial forces it.
        if (PlayerPrefs.GetInt("Tutorial", 0) == 0 || Property.Tutorial) {
            tutorial = ((GameObject)Instantiate(Resources.Load("Tutorial"))).GetComponent<Tutorial>();
            tutorial.transform.parent = EL_Singleton<GUIManager>.GetInstance().TutorialParent;
            tutorial.GUICamera = EL_Singleton<GUIManager>.GetInstance().GUICamera;
            tutorial.transform.localPosition = Vector3.back * 50;
            tutorial.StartCoroutine(DelayStatup(delay));
            // The first spawner of the first stage's opening sequence gets Normal00 with AI E0,
            // and the second sequence's first spawner gets E0Tutorial.
            EL_Singleton<StageList>.GetInstance().stageList[0].SequenceList[0].SpawnerList[0].enemyName = "Normal00";
            EL_Singleton<StageList>.GetInstance().stageList[0].SequenceList[0].SpawnerList[0].AIName = "E0";

            EL_Singleton<StageList>.GetInstance().stageList[0].SequenceList[1].SpawnerList[0].AIName = "E0Tutorial";
            IsRunning = true;
            return true;
        }
        // When skipped, that first spawner keeps its enemy and only switches to the
        // SideStepRShoot1 AI.
        EL_Singleton<StageList>.GetInstance().stageList[0].SequenceList[0].SpawnerList[0].AIName = "SideStepRShoot1";
        return false;
    }
    public static void MoveNext() {
        if (tutorial != null) {
            tutorial.Steps[tutorial.CurrentStep].OnEnd();
            tutorial.Steps[tutorial.CurrentStep].gameObject.SetActive(false);
            tutorial.CurrentStep++;
            if (tutorial.CurrentStep < tutorial.Steps.Length) {
                tutorial.Steps[tutorial.CurrentStep].OnStart();
                tutorial.Steps[tutorial.CurrentStep].gameObject.SetActive(true);
            } else {
                // Past the final step: clearing this spawner's enemy, saving Tutorial = 1 so later
                // Startup calls return false, and handing control back to the enemy generator.
                EL_Singleton<StageList>.GetInstance().stageList[0].SequenceList[0].SpawnerList[0].enemyName = "Null";

                PlayerPrefs.SetInt("Tutorial", 1);
                IsRunning = false;
                GameManager.Status = GameStatus.Playing;
                EL_Singleton<EnemyGenerator>.GetInstance().PopNext();
                Destroy(tutorial.gameObject);
            }
        }
    }
    public static void MoveNext(float delay) {
        Debug.Log("MoveNext" + delay);
        if (tutorial != null) {
            // The coroutine runs on the tutorial object, so destroying it also cancels a pending
            // delayed advance.
            tutorial.StartCoroutine(AutoMoveNext(delay));
        }
    }
    static IEnumerator AutoMoveNext(float delay) {
        yield return new WaitForSeconds(delay);
        MoveNext();
    }
    static IEnumerator DelayStatup(float delay) {
        yield return new WaitForSeconds(delay);
        tutorial.Steps[tutorial.CurrentStep].OnStart();
        tutorial.Steps[tutorial.CurrentStep].gameObject.SetActive(true);
    }
    /// <summary>
    /// Method called when the attached menu item is pressed
    /// </summary>	
    public override void OnButtonPressed(EX2D_Button iButton) {
        switch (iButton.name) {
            case "Next":
                MoveNext();
                break;
        }
    }
}
