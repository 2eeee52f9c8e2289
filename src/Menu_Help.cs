/*
 * Shows help pages as a three-slot carousel over HELP_MAX pages that wraps both ways. When the
 * menu finishes opening, the current page and its two neighbours are instantiated from Resources
 * into the left, centre and right locators. A horizontal swipe over the "HelpSwipeDetector"
 * collider, or a page button, changes currentContentID and slides two pages with iTween. When the
 * slide ends, ReloadContents rebuilds all three pages around the new one. isMovingContents blocks
 * a second change until that rebuild, and isSwipeExecuted limits each touch to one swipe.
 */
using UnityEngine;
using System.Collections.Generic;

public class Menu_Help : EX2D_GUIController
{
    private const int HELP_MAX = 4;

    public GameObject HeaderGroup;
    public GameObject ContentsGroup;
    public exSpriteFont HeaderText;

    /// <summary>
    /// Slot anchors in the order left, centre, right; index 1 holds the visible page.
    /// </summary>
    public GameObject[] ContentLocator = new GameObject[3];
    /// <summary>
    /// Holds the loaded pages in the order centre, right, left, which MovePrev and MoveNext index
    /// directly.
    /// </summary>
    private List<GameObject> scrollElements = new List<GameObject>();

    private int currentContentID = 0;
    private bool isSwipeDetectorBegan = false;
    private bool isSwipeExecuted = false;
    private bool isMovingContents = false;
    private Vector3 detectBeganPos;

    public override void Open(string animationName)
    {
        base.Open(animationName);
        // The common menu's lower UI stays hidden while help is open; ButtonBack shows it again.
        GUIManager.GetMenu<Menu_Common>().ShowLowerUI(false);
    }

    public override void Close(string animationName)
    {
        UnloadContents();
        // A slide cut short by the close never calls ReloadContents, so its flag is cleared here.
        isMovingContents = false;
        base.Close(animationName);
    }

    protected override void AssignLocalizedStrings()
    {
        HeaderText.text = GameString.GetString("COMMON_HELP");
    }

    protected override void PlayOpenAnimation(string animationName)
    {
        base.PlayOpenAnimation(animationName);

        gameObject.transform.localPosition = Vector3.zero;

        if (animationName.Equals("Default"))
        {
            EX2D_GUITransition.HeaderSlideIn(HeaderGroup, gameObject);
        }
    }

    public override void OnOpened()
    {
        base.OnOpened();
        LoadContents();
    }

    protected override void PlayCloseAnimation(string animationName)
    {
        base.PlayCloseAnimation(animationName);

        if (animationName.Equals("Default"))
        {
            EX2D_GUITransition.HeaderSlideOut(HeaderGroup, gameObject);
        }
    }

    public override void OnClosed()
    {
        base.OnClosed();
    }

    private void LoadContents()
    {
        int center = currentContentID;
        // Neighbours wrap around: with four pages and centre 0, right is 1 and left is -1 + 4 = 3.
        // Centre 3 gives right 0 and left 2.
        int right = (center + 1) % HELP_MAX;
        int left = center - 1;

        if (left < 0) {
            left = HELP_MAX + left;
        }

        //centr
        GameObject srcCenter = GameObject.Instantiate(Resources.Load("GUI/Help/Help" + center)) as GameObject;
        srcCenter.transform.parent = ContentLocator[1].gameObject.transform;
        srcCenter.transform.localPosition = new Vector3(0f, 0f, 0f);
        scrollElements.Add(srcCenter);

        GameObject srcRight = GameObject.Instantiate(Resources.Load("GUI/Help/Help" + right)) as GameObject;
        srcRight.transform.parent = ContentLocator[2].gameObject.transform;
        srcRight.transform.localPosition = new Vector3(0f, 0f, 0f);
        scrollElements.Add(srcRight);
        
        //left
        GameObject srcLeft = GameObject.Instantiate(Resources.Load("GUI/Help/Help" + left)) as GameObject;
        srcLeft.transform.parent = ContentLocator[0].gameObject.transform;
        srcLeft.transform.localPosition = new Vector3(0f, 0f, 0f);
        scrollElements.Add(srcLeft);
    }

    private void UnloadContents()
    {
        foreach (GameObject p in scrollElements)
        {
            // Pages already destroyed are skipped before the list is emptied.
            if (p != null)
            {
                Object.Destroy(p);
            }
        }

        scrollElements.Clear();
    }

    private void ReloadContents()
    {
        UnloadContents();
        LoadContents();
        // The flag is cleared only after the new pages exist, which lets the next page change
        // start.
        isMovingContents = false;
    }

    protected override bool OnTouchBegan()
    {
        // Both flags are reset on each touch. A swipe can start only on the "HelpSwipeDetector"
        // collider, hit within 2000 units on the GUI layers, and the start position is saved for
        // OnTouchMoved.
        isSwipeDetectorBegan = false;
        isSwipeExecuted = false;

        Vector3 touchPos = Vector3.zero;

        if (Input.touchCount > 0)
        {
            touchPos = Input.GetTouch(0).position;
        }
        else
        {
            touchPos = Input.mousePosition;
        }

        Ray ray = GUICamera.ScreenPointToRay(touchPos);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 2000.0f, GUILayerMask.value))
        {
            GameObject targetGameObject = hit.collider.gameObject;
            if (targetGameObject != null && targetGameObject.name == "HelpSwipeDetector")
            {
                isSwipeDetectorBegan = true;
                if (Input.touchCount > 0)
                {
                    detectBeganPos = Input.GetTouch(0).position;
                }
                else
                {
                    detectBeganPos = Input.mousePosition;
                }
            }
        }

        return true;
    }

    protected override bool OnTouchMoved()
    {
        if (!isSwipeDetectorBegan || isSwipeExecuted)
        {
            return true;
        }

        Vector3 touchPos = Vector3.zero;

        if (Input.touchCount > 0)
        {
            touchPos = Input.GetTouch(0).position;
        }
        else
        {
            touchPos = Input.mousePosition;
        }

        // diff is start minus current. Moving the finger more than 30 pixels right makes diff.x
        // below -30 and shows the previous page; moving it more than 30 left shows the next.
        // Nothing happens while a slide is running, and isSwipeExecuted stops further swipes until
        // the touch ends.
        Vector3 diff = detectBeganPos - touchPos;
        

        if (diff.x < -30f && !isMovingContents)
        {
            isSwipeDetectorBegan = false;
            DecreaseID();
            isSwipeExecuted = true;
        }
        else if (diff.x > 30f && !isMovingContents)
        {
            isSwipeDetectorBegan = false;
            isSwipeExecuted = true;
            IncreaseID();
        }

        return true;
    }

    protected override bool OnTouchEnded()
    {
        // Returns false for a touch that performed a swipe and true otherwise; both flags are
        // cleared either way.
        if (isSwipeExecuted)
        {
            isSwipeDetectorBegan = false;
            isSwipeExecuted = false;
            return false;
        }
        isSwipeDetectorBegan = false;
        isSwipeExecuted = false;

        return true;
    }

    private void DecreaseID()
    {
        // No pages are loaded before OnOpened or after Close, so page changes are ignored then
        // instead of indexing an empty list.
        if (scrollElements.Count == 0)
        {
            return;
        }

        currentContentID = currentContentID - 1;
        // Wraps below zero: 0 - 1 = -1 becomes 4 + (-1) = 3.
        if (currentContentID < 0)
        {
            currentContentID = HELP_MAX+currentContentID;
        }
        MovePrev();
    }

    private void IncreaseID()
    {
        if (scrollElements.Count == 0)
        {
            return;
        }

        // Wraps at the top: 3 becomes (3 + 1) % 4 = 0.
        currentContentID = (currentContentID + 1) % HELP_MAX;
        MoveNext();
    }

    private void MovePrev()
    {
        isMovingContents = true;

        // For the previous page, the centre page slides to the right slot and the left page into
        // the centre over 0.7 seconds. Only the first tween calls ReloadContents, which rebuilds
        // all three pages.
        iTween.MoveTo(scrollElements[0], iTween.Hash(
            "position", ContentLocator[2].transform.position,
            "time", 0.7f,
            "loopType", iTween.LoopType.none,
            "easetype", iTween.EaseType.easeOutExpo,
            "oncompletetarget", this.gameObject,
            "oncomplete", "ReloadContents"
        ));

        iTween.MoveTo(scrollElements[2], iTween.Hash(
            "position", ContentLocator[1].transform.position,
            "time", 0.7f,
            "loopType", iTween.LoopType.none,
            "easetype", iTween.EaseType.easeOutExpo
        ));
        isMovingContents = true;
    }

    private void MoveNext()
    {
        isMovingContents = true;

        // For the next page, the centre page slides to the left slot and the right page into the
        // centre. As in MovePrev, only the first tween's completion triggers ReloadContents.
        iTween.MoveTo(scrollElements[0], iTween.Hash(
            "position", ContentLocator[0].transform.position,
            "time", 0.7f,
            "loopType", iTween.LoopType.none,
            "easetype", iTween.EaseType.easeOutExpo,
            "oncompletetarget", this.gameObject,
            "oncomplete", "ReloadContents"
        ));

        iTween.MoveTo(scrollElements[1], iTween.Hash(
            "position", ContentLocator[1].transform.position,
            "time", 0.7f,
            "loopType", iTween.LoopType.none,
            "easetype", iTween.EaseType.easeOutExpo
        ));
        
    }

    public override void OnButtonPressed(EX2D_Button iButton)
    {
        switch (iButton.name)
        {
            case "ButtonBack":
                Close("Default");
                // Menu_Other opens, and the lower UI returns, 0.4 seconds after the close starts.
                WaitGenerator.Wait(0.4f, () =>
                {
                    GUIManager.Open<Menu_Other>();
                    GUIManager.GetMenu<Menu_Common>().ShowLowerUI(true);
                });
                break;

            case "ButtonPageDec":
                // Page buttons are ignored while a slide runs or after a swipe has fired in the
                // current touch.
                if (isMovingContents || isSwipeExecuted)
                {
                    return;
                }
                DecreaseID();
                break;
            case "ButtonPageInc":
                if (isMovingContents || isSwipeExecuted)
                {
                    return;
                }
                IncreaseID();
                break;

            default:
                break;
        }
    }
}
