/*
 * Opens its dialog, hides the trigger and has Tutorial advance three seconds later. Update1 folds
 * touch or mouse input into a TouchPhase and adds frame time while the input moves. Once over two
 * seconds have built up and input is released, it advances and deactivates the step.
 */
using UnityEngine;

public class TutorialStep1 : TutorialStep {

    Vector3     mPrevInputPosition;
    Vector3     mDeltaPosition;
    public float         time = 0;
    bool        pressed = false;
    public override void OnStart() {
        base.OnStart();
        GUIManager.GetMenu<Menu_GameFace>().Trigger.gameObject.SetActive(false);
        Tutorial.MoveNext(3);        
    }
    void Update1() {
        Vector3     currentInputPosition;
        TouchPhase state = TouchPhase.Ended;

        if (Input.touchCount > 0) {
            currentInputPosition = Input.GetTouch(0).position;
            state = Input.GetTouch(0).phase;
            mDeltaPosition = Input.GetTouch(0).deltaPosition;
        } else {
            // With a mouse, the pressed flag makes the press frame itself count as Moved, and
            // release reports Canceled and clears the flag.
            if (Input.GetMouseButtonDown(0)) {
                state = TouchPhase.Began;
                mPrevInputPosition = Input.mousePosition;
                pressed = true;
            }
            if (pressed ) {
                state = TouchPhase.Moved;
                mDeltaPosition = Input.mousePosition - mPrevInputPosition;
            }
            if (Input.GetMouseButtonUp(0)) {
                state = TouchPhase.Canceled;
                pressed = false;
            }
            currentInputPosition = Input.mousePosition;
        }
        if (state == TouchPhase.Moved) {
            time += Time.deltaTime;
        } 
        // Time adds up across drags, so a 1.5 s drag followed by a 0.7 s drag passes the check.
        if(!pressed && Input.touchCount == 0 && time > 2) {
            Tutorial.MoveNext();
            gameObject.SetActive(false);
        }
    }
}
