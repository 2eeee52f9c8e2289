/*
 * Advances the tutorial as soon as OnTouch is called on this step.
 */
using UnityEngine;

public class TutorialStep5 : TutorialStep {
    public override void OnTouch() {
        Tutorial.MoveNext();
    }
}
