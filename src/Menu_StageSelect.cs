/*
 * Runs the stage-select screen: a carousel of eight stage pages, shown for one of five difficulty
 * tiers. Progress is one linear index (page + difficulty * MAX_STAGES) read from StageSave, and
 * the cleared index plus one is the highest playable stage. On open, the current page and
 * difficulty come from progress, five page objects are built around the current page, and their
 * lock, score and highlight are set. A swipe or a Prev/Next press tweens the pages one slot; when
 * the tween ends, ReloadContents destroys and rebuilds the pages around the new index and clears
 * isMovingContents so the next move can start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Menu_StageSelect : EX2D_GUIController
{
	private const int MAX_STAGES = 8;
	/// <summary>
	/// With 8 pages and 5 tiers the linear index covers 0..39; for example, page 3 on difficulty 2
	/// is 3 + 2 * 8 = 19.
	/// </summary>
	private const int MAX_DIFFICULTY = 5;
	private const string STAGE_TAB = "GUI/StageSelect/Stage";
	public GameObject ContentsGroup;
	public DifficultyButtons DifButtons;
	/// <summary>
	/// Static, so the value outlives this instance; it is written on open from progress and again
	/// when OK is pressed.
	/// </summary>
	public static int SelectedStageID = 0;
	/// <summary>
	/// Page shown in the centre slot, kept in 0..MAX_STAGES-1 by the wrap-around in DecreaseID and
	/// IncreaseID.
	/// </summary>
	private int currentContentID;
	public static int SelectedDifficultID = 0;
	/// <summary>
	/// Set only when a touch begins on the HelpSwipeDetector collider; movement is ignored
	/// otherwise.
	/// </summary>
	private bool isSwipeDetectorBegan = false;
	/// <summary>
	/// Set once a swipe fires, so one drag moves at most one page.
	/// </summary>
	private bool isSwipeExecuted = false;
	/// <summary>
	/// True from the start of a page tween until ReloadContents; swipes and Prev/Next are ignored
	/// while it is set.
	/// </summary>
	private bool isMovingContents = false;
	private Vector3 detectBeganPos;
	
	/// <summary>
	/// LoadContents parents pages to slots 0..4 from left to right, with slot 2 as the centre.
	/// </summary>
	public GameObject[] ContentLocator = new GameObject[3];
	/// <summary>
	/// Pages are kept in load order, so list index n sits in locator slot n; MovePrev and MoveNext
	/// rely on this order.
	/// </summary>
	private List<GameObject> scrollElements = new List<GameObject>();
	
	public override void Open(string animationName)
	{
		base.Open (animationName);
		
		// Difficulty button locks are set here; selection and pages are set later in OnOpened.
		SetDifficultStatus();
	}

	public override void Close(string animationName)
	{
		base.Close (animationName);
	}
	
	protected override void AssignLocalizedStrings()
	{
		
	}

	protected override void PlayOpenAnimation(string animationName)
	{
		base.PlayOpenAnimation(animationName);
		gameObject.transform.localPosition = Vector3.zero;
		
		if(animationName.Equals("Default"))
		{
			EX2D_GUITransition.ContentsSlideIn(ContentsGroup, gameObject, false);
			DifButtons.SlideIn();
		}
	}
	
	public override void OnOpened()
	{
		base.OnOpened();
		// Must run before LoadContents, because it sets currentContentID, which LoadContents
		// centres on.
		SetLatestStageNum();
		
		isMovingContents = false;
		
		LoadContents();
		
		// A one-time native prompt is shown when StageController reports index 1 and scenario 0;
		// the PlayerSave flag stops it from showing again.
		if(StageController.sInstance.CurrentStageIndex == 1 && StageController.sInstance.SenarioIndex == 0)
		{
			if(!EL_Singleton<PlayerSave>.GetInstance().IsGoReview())
			{
				Native.goReview();
				EL_Singleton<PlayerSave>.GetInstance().SetGoReview();
			}
		}
	}

	protected override void PlayCloseAnimation(string animationName)
	{
		base.PlayCloseAnimation(animationName);
		// Pages are destroyed as soon as closing starts, so a reopen always rebuilds them fresh.
		UnloadContents();
		
		if(animationName.Equals("Default"))
		{
			EX2D_GUITransition.ContentsSlideOut(ContentsGroup, gameObject, false);
			DifButtons.SlideOut();
		}
	}

	public override void OnClosed()
	{
		base.OnClosed();
	}

	private void LoadContents()
	{
		// Adding MAX_STAGES before % keeps the neighbours non-negative, because C# % keeps the
		// sign of the left operand. Example: n = 0 gives n_2 = 6, n_1 = 7, n1 = 1, n2 = 2.
		int n = currentContentID;
		int n1 = (n + 1) % MAX_STAGES;
		int n2 = (n + 2) % MAX_STAGES;
		int n_1 = (n - 1 + MAX_STAGES) % MAX_STAGES;
		int n_2 = (n - 2 + MAX_STAGES) % MAX_STAGES;
		LoadContentOne(n_2, ContentLocator[0].gameObject);
		LoadContentOne(n_1, ContentLocator[1].gameObject);
		LoadContentOne(n, ContentLocator[2].gameObject);
		LoadContentOne(n1, ContentLocator[3].gameObject);
		LoadContentOne(n2, ContentLocator[4].gameObject);

		UpdateStagePages();
		SetStageLock();
	}
	
	private void LoadContentOne(int stageNum, GameObject locator)
	{
		// Every page comes from the same prefab ("Stage" plus "0"); its stage number is set
		// afterwards by SetStageNum.
		GameObject obj = Instantiate (Resources.Load (STAGE_TAB + 0)) as GameObject;
		obj.transform.parent = locator.transform;
		obj.transform.localPosition = new Vector3(0, 0, 0);
		SetStageNum(obj, stageNum);
		scrollElements.Add(obj);
	}
	
	private void UnloadContents()
	{
		foreach(GameObject obj in scrollElements)
		{
			// Destroyed Unity objects compare equal to null, so pages already gone are skipped.
			if(obj != null)
			{
				Destroy(obj);
			}
		}
		scrollElements.Clear();
	}
	
	private void ReloadContents()
	{
		UnloadContents ();
		
		LoadContents ();
		
		// Cleared only after the rebuild, so a swipe cannot land on a half-built carousel.
		isMovingContents = false;
	}

	private void SetStageNum(GameObject stage, int stageCnt)
	{
		StagePageContents contents = stage.GetComponent<StagePageContents>();
		
		contents.Init(stageCnt);
		// Page buttons report to this menu's gameObject.
		contents.SetButtonCallBack(gameObject);
	}
	
	private int GetClearedStageID()
	{
		// Plus one turns the last cleared index into the first uncleared one. Example: cleared 9
		// gives 10, which is page 2 on difficulty 1.
		return EL_Singleton<StageSave>.GetInstance().GetClearedStageID() + 1;
	}
	
	private void SetLatestStageNum()
	{
		int nIndex = GetClearedStageID();
		
		// Before all 40 are cleared, the first uncleared stage is preselected (10 gives page 2,
		// difficulty 1). Once every stage is cleared, the last challenged index is reopened
		// instead.
		if(nIndex < MAX_STAGES * MAX_DIFFICULTY)
		{
			currentContentID = SelectedStageID = nIndex % MAX_STAGES;
			SelectedDifficultID = nIndex / MAX_STAGES;
		}
		else
		{
			int challenged = EL_Singleton<StageSave>.GetInstance().GetChallengedStageID();
			currentContentID = SelectedStageID = challenged % MAX_STAGES;
			SelectedDifficultID = challenged / MAX_STAGES;
		}
	}
	
	private void UpdateStagePages()
	{
		SetStageLock();
		SetStageScore();
		SetDifficultHighlinght();
	}
	
	private void SetStageLock()
	{
		int stageID = GetClearedStageID();
		
		foreach(GameObject obj in scrollElements)
		{
			if(obj != null)
			{
				StagePageContents stage = obj.GetComponent<StagePageContents>();
				// A page is locked when its linear index is past the playable one. Example:
				// playable 10 on difficulty 1 leaves page 2 (index 10) open and locks page 3
				// (index 11).
				stage.SetStageLock(!(stage.StageNum + (SelectedDifficultID * MAX_STAGES) <= stageID));
			}
		}
	}
	
	private void SetStageScore()
	{
		foreach(GameObject obj in scrollElements)
		{
			if(obj != null)
			{
				StagePageContents stage = obj.GetComponent<StagePageContents>();
				// Scores are looked up by linear index, so each tier of the same page has its own
				// score.
				ScoreData data = EL_Singleton<ScoreController>.GetInstance().Get((stage.StageNum +(SelectedDifficultID * MAX_STAGES)));
				stage.SetHighScore(data.Score);
				stage.SetStars(data.Star);
			}						
		}
	}
	
	private void SetDifficultStatus()
	{
		int stageID = GetClearedStageID();
		for(int n = 0; n < DifButtons.Buttons.Length; n++)
		{
			SelectDifficultButton diff = DifButtons.Buttons [n].GetComponent<SelectDifficultButton>();
			// Tier n is locked when the playable index divided by 8 is less than n. Example: 10 /
			// 8 = 1, so tiers 0 and 1 are open.
			diff.SetLock(stageID / MAX_STAGES < n);
		}
	}
	
	private void SetDifficultHighlinght()
	{
		for(int n = 0; n < DifButtons.Buttons.Length; n++)
		{
			exSprite sprite = DifButtons.Buttons [n].GetComponent<exSprite>();
			// The selected tier shows "levelbutton2" and every other tier "levelbutton1", both
			// taken from the sprite's own atlas.
			int spriteIdx = sprite.atlas.GetIndexByName("levelbutton1");
			if(n == SelectedDifficultID) spriteIdx = sprite.atlas.GetIndexByName("levelbutton2");
			sprite.SetSprite(sprite.atlas, spriteIdx, false);
		}
	}
	
	protected override bool OnTouchBegan()
	{
		isSwipeDetectorBegan = false;
		isSwipeExecuted = false;
	
		Vector3 touchPos;
		
		// Uses the first touch when there is one and falls back to the mouse position otherwise.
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
		// Casts up to 2000 units against the GUI layer mask; only a collider named
		// HelpSwipeDetector arms a swipe.
		if(Physics.Raycast(ray, out hit, 2000f, GUILayerMask.value))
		{
			GameObject obj = hit.collider.gameObject;
			if(obj != null && obj.name == "HelpSwipeDetector")
			{
				isSwipeDetectorBegan = true;
				
				if(Input.touchCount > 0)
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
		if(isSwipeDetectorBegan && isSwipeExecuted == false)
		{
			Vector3 touchPos;
		
			if (Input.touchCount > 0)
			{
				touchPos = Input.GetTouch(0).position;
			}
			else
			{
			 	touchPos = Input.mousePosition;
			}
			
			// The offset is start minus current: a drag to the right makes x negative and shows
			// the previous page, a drag to the left shows the next page. The drag must pass 20
			// screen units either way.
			Vector3 move = detectBeganPos - touchPos;
			int slideRange = 20;	
			if(move.x < -(slideRange) && isMovingContents == false)
			{
				isSwipeDetectorBegan = false;
				DecreaseID();
				isSwipeExecuted = true;
			}
			else if(move.x > slideRange && isMovingContents == false)
			{
				isSwipeDetectorBegan = false;
				isSwipeExecuted = true;
				IncreaseID();
			}
			else
			{
				
			}
		}	
	
		return true;
	}
	
	protected override bool OnTouchEnded()
	{	
		// Both flags are reset either way; the return value is false only when this touch produced
		// a swipe.
		if(isSwipeExecuted)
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
		// With no pages loaded there is nothing to tween, and the index stays unchanged.
		if(scrollElements.Count == 0) 
		{
			return;
		}
		currentContentID = currentContentID - 1;
		if(currentContentID < 0)
		{
			// Wraps 0 to 7: for example, -1 becomes 8 + (-1).
			currentContentID = MAX_STAGES + currentContentID;
		}
		
		MovePrev();
	}
	
	private void IncreaseID()
	{
		if(scrollElements.Count == 0) 
		{
			return;
		}
		currentContentID = (currentContentID + 1) % MAX_STAGES;
		
		MoveNext();
	}
	
	private void MovePrev()
	{
		isMovingContents = true;
		
		// Pages 0..3 each move one slot to the right, while page 4 stays where it is; after the
		// rebuild every page sits in its slot for the new centre.
		for(int n = 0; n < 4; n++)
		{
			// Only the first page's tween carries the ReloadContents callback; all tweens share
			// 0.7 s, so they end together.
			MoveOneContent(scrollElements[n],
			               ContentLocator[(n + 1)].transform.position, (n == 0) ? true : false);
		}
	}
	
	private void MoveNext()
	{
		isMovingContents = true;
		
		// Mirror of MovePrev: pages 1..4 move one slot to the left and page 0 stays in place.
		for(int n = 1; n <= 4; n++)
		{
			MoveOneContent(scrollElements[n],
			               ContentLocator[(n - 1)].transform.position, (n == 1) ? true : false);
		}
	}
	
	/// <summary>
	/// iTween calls the "oncomplete" method by name on "oncompletetarget", so ReloadContents runs
	/// on this menu once the tween ends.
	/// </summary>
	private void MoveOneContent(GameObject target, Vector3 moveTo, bool isCallBack=false)
	{
		if(isCallBack)
		{
			iTween.MoveTo
			(
				target,
				iTween.Hash(
					"position", moveTo,
					"time", 0.7f,
					"loopType", iTween.LoopType.none,
					"easetype", iTween.EaseType.easeOutExpo,
				    "oncompletetarget", gameObject,
				    "oncomplete", "ReloadContents"
				)
			);
		}
		else
		{
			iTween.MoveTo
			(
				target,
				iTween.Hash(
					"position", moveTo,
					"time", 0.7f,
					"loopType", iTween.LoopType.none,
					"easetype", iTween.EaseType.easeOutExpo
				)
			);
		}
	}
	
	public override void OnButtonPressed(EX2D_Button iButton)
	{
		switch(iButton.name)
		{
		case "ButtonBack":
			Native.applicationQuit();
			break;
		case "Mode0":
		case "Mode1":
		case "Mode2":
		case "Mode3":
		case "Mode4":
			// A tier opens only when CheckChallengeDifficult allows it, and then the page locks,
			// scores and highlight are refreshed for that tier.
			if(CheckChallengeDifficult(iButton.id))
			{
				SelectedDifficultID = iButton.id;
				UpdateStagePages();
			}
			break;
		case "ButtonOK":
			if(CheckChallengeStage())
			{
				// The chosen linear index is saved before closing; Menu_StageConfirm opens 0.4 s
				// later through WaitGenerator.
				SelectedStageID = currentContentID;
				EL_Singleton<StageSave>.GetInstance().SetChallengedStageID(SelectedStageID + SelectedDifficultID * MAX_STAGES);
				
				Close("Default");
				WaitGenerator.Wait(0.4f, delegate () {
					GUIManager.Open<Menu_StageConfirm>();
				});
			}
			break;
		case "ButtonPrev":
			if(!isMovingContents)
			{
				DecreaseID();
			}
			break;
		case "ButtonNext":
			if(!isMovingContents)
			{
				IncreaseID();
			}
			break;
		default:
			break;
		}
	}

	private bool CheckChallengeStage()
	{
		int stageID = GetClearedStageID();
		
		// Playable when the page's linear index is not past the first uncleared one.
		return stageID >= (currentContentID + SelectedDifficultID * MAX_STAGES); 
	}
	
	private bool CheckChallengeDifficult(int diffID)
	{
		int stageID = GetClearedStageID();
		
		// Integer division gives the highest open tier; for example, 17 / 8 = 2 allows tiers 0 to
		// 2.
		return (stageID / MAX_STAGES) >= diffID;
	}
}
