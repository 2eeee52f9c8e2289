/*
 * Base tutorial step: OnStart opens its dialog when one is set, and OnEnd and OnTouch are empty
 * hooks.
 */
using UnityEngine;

public class TutorialStep : MonoBehaviour {
    public TutorialDialog Dialog;
    public virtual void OnStart() {
        if (Dialog != null) {
            Dialog.Open();
        }
    }
    public virtual void OnEnd() {}
    public virtual void OnTouch() { }
}
