/*
 * Shows the player's rank progress after a stage, and steps the rank up one level at a time while
 * the earned points cover the gap. Opening reads the rank, the points already held inside that
 * rank and the stage score. InitRankGauge then arms the gauge, and OnOpened fills it through
 * UpdateParameters. The flags isRankUp and isRankUpLocked carry state between the gauge-finished
 * callback and the button handler. A press while locked skips the gauge animation, a press with a
 * pending rank-up runs NextRankUp, and any other press saves the score and leaves for the ending
 * or stage select.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//스테이지 결과 점수 획득 및 승급
public class Menu_ResultAchieve : EX2D_GUIController {
	public GameObject ContentsGroup;

	public GameObject RankUpPopup;

	public exSpriteFont RankCount;
	public exSpriteFont RankText;

	public BorderGaugeController RankGauge;
	
	/// <summary>
	/// Points still to place in the gauge: the leftover within the current rank plus the stage
	/// score, reduced by totalScore at each rank-up.
	/// </summary>
	public int tmpScore;
	public int totalScore;
	/// <summary>
	/// Points held within the current rank before this stage; the gauge starts from this value.
	/// </summary>
	public int lastScore;

	public int currentRank;

	public bool isRankUp = false;
	public bool isRankUpLocked = false;

	//오버라이드
	public override void Open (string animationName) {
		base.Open (animationName);

		UpdateStatus();
		AssignLocalizedStrings();
		AwakeRankGauge ();
	}

	public override void Close (string animationName) {
		base.Close (animationName);
	}

	protected override void AssignLocalizedStrings() {

	}

	void UpdateStatus() {

	}

	protected override void PlayOpenAnimation (string animationName) {
		base.PlayOpenAnimation(animationName);

		this.gameObject.transform.localPosition = Vector3.zero;

		if(animationName.Equals("Default")) {
			EX2D_GUITransition.ContentsSlideIn(this.ContentsGroup, this.gameObject, true);

		}

	}

	public override void OnOpened () {
		base.OnOpened ();

		UpdateParameters ();
	}

	protected override void PlayCloseAnimation (string animationName) {
		base.PlayCloseAnimation (animationName);

		if(animationName.Equals("Default")) {
			EX2D_GUITransition.ContentsSlideOut(this.ContentsGroup, this.gameObject, true);
		}
	}

	public override void OnClosed () {
		base.OnClosed ();
	}

	void AwakeRankGauge() {

		//랭크값
		currentRank = PlayerController.GetInstance().Level;		

		this.RankCount.text = string.Format(GameString.GetString("ACHIEVE_RANK_FORMAT"), currentRank+1);
		this.RankText.text = GameString.GetString(MasterAccessor.Level[currentRank].Name);

		this.lastScore = getCalcedLastScore();
		// Example: at rank 2 with Level[2].Score 200 and Level[3].Score 300, totalScore is 100. A
		// lastScore of 50 and a stage score of 120 give a tmpScore of 170, so isRankUp is set and
		// the gauge runs from 50 to a full 100.
		this.tmpScore = this.lastScore + ScoreController.GetInstance().StageScore.Score;

		//다음랭크까지 필요한 포인트
		this.totalScore = MasterAccessor.Level[currentRank+1].Score - MasterAccessor.Level[currentRank].Score;

		Debug.Log ("Score Last " + lastScore + " tmpScore " + tmpScore + " totalScore " + totalScore);

		InitRankGauge ();

		StartCoroutine (AutoRankUp ());
	}

	IEnumerator AutoRankUp() {

		yield return new WaitForSeconds (0);

	}


	void NextRankUp() {

		SlideOutRankUpPopup ();

		currentRank ++;

		this.RankCount.text = string.Format(GameString.GetString("ACHIEVE_RANK_FORMAT"), currentRank+1);
		this.RankText.text = GameString.GetString(MasterAccessor.Level[currentRank].Name);

		lastScore = 0;
		// Continuing the example, tmpScore drops to 70 and lastScore to 0, so the new gauge starts
		// empty. If the next gap is 150, isRankUp clears and the gauge fills to 70.
		tmpScore = tmpScore - totalScore;

		Debug.Log (currentRank + 1);

		totalScore = MasterAccessor.Level[currentRank+1].Score - MasterAccessor.Level[currentRank].Score;

		InitRankGauge ();
		UpdateParameters ();		
	}


	void InitRankGauge() {
		// The lock stays set until half a second after OnCompleteRankGauteMove, so button presses
		// in between only skip the animation.
		isRankUpLocked = true;

		if (tmpScore >= totalScore) {
			isRankUp = true;

		} else {
			isRankUp = false;
		}

		// When lastScore already reaches the gap, the gauge starts full instead of beyond its
		// maximum.
		if (totalScore > lastScore) {
			RankGauge.Init(lastScore, totalScore);
		} else {
			RankGauge.Init(totalScore, totalScore);
		}
	}

	void UpdateParameters() {
		// The target is clamped to totalScore; the excess stays in tmpScore for the next rank.
		if (tmpScore >= totalScore) {
			RankGauge.SetValue(totalScore );

		} else {
			RankGauge.SetValue(tmpScore );
		}
	}

	LevelData GetCurrentLevel() {
		return MasterAccessor.Level[PlayerController.GetInstance().Level];
	}

	private int getCalcedLastScore()
	{
		int score = TotalScoreSave.TotalScore.Score;

		int ar = 0;

		// Subtracts the last level's Score that fits, in enumeration order, from the saved total
		// and returns the remainder. Example: a total of 250 with levels 0, 100 and 200 leaves
		// 250, then 150, then 50.
		foreach (LevelData data in DataSetList<int, LevelData>.GetInstance().GetEnumerator())
		{
			if(data.Score <= TotalScoreSave.TotalScore.Score)
			{
				ar ++;
				score = TotalScoreSave.TotalScore.Score - data.Score;
			}
		}

		return score;
	}

	void OnCompleteRankGauteMove() {

		if (isRankUp) {
			LogoController.GetInstance().PlayRankupLogo(null);

			SoundController.PlaySE(SoundController.SEClips.Rankup);
			SlideInRankUpPopup();
		}

		// The unlock happens half a second after the gauge stops, whether or not a rank-up popup
		// was shown.
		WaitGenerator.Wait(0.5F, delegate {
			isRankUpLocked = false;
		});		
	}

	//탐색바 다른곳 누를시 빨리 하기
	void SkipRankUp() {
		RankGauge.CanncelAnimation();
	}

	//레벨업 포인트 팝업 인아웃 시작
	void SlideInRankUpPopup() {
		Vector3 lastPoint = RankUpPopup.transform.position;

		// The popup is placed at world x -600 and eased to x 0 over half a second;
		// SlideOutRankUpPopup later sends it on to x 600.
		RankUpPopup.transform.position = new Vector3 (-600f, lastPoint.y, lastPoint.z);
		MoveOneContent (RankUpPopup, new Vector3 (0f, lastPoint.y, lastPoint.z), .5f);
	}
	
	void SlideOutRankUpPopup() {
		Vector3 lastPoint = RankUpPopup.transform.position;
		MoveOneContent (RankUpPopup, new Vector3 (600f, lastPoint.y, lastPoint.z), .5f);
	}

	void MoveOneContent(GameObject target, Vector3 moveTo, float time) {
		iTween.MoveTo(target, iTween.Hash("position", moveTo, "time", time, "loopType", iTween.LoopType.none, "easetype", iTween.EaseType.easeOutExpo));
	}

	//버튼
	public override void OnButtonPressed(EX2D_Button iButton) {
		
		switch(iButton.name) {
			
		case "ButtonBack":
		case "ButtonNext":
				
			if (isRankUpLocked == true) {

				SkipRankUp();

			} else if (isRankUp == true) {

				NextRankUp();
			
			} else {
				// The save index flattens scenario and stage: stage 3 of scenario 1 gives 3 +
				// MAX_STAGES, so each scenario gets its own block of indices.
				ScoreController.GetInstance().Save(StageController.sInstance.CurrentStageIndex + (StageController.sInstance.SenarioIndex * StageController.MAX_STAGES));

				// ナビゲーションを戻して、
				GameManager.GetInstance().GameContents.SetActive(false);
				GameManager.GetInstance().GameStop();
				this.Close("Default");

				// ゲームワールド要素を閉じて、
				Door.GetInstance().Open(delegate {
				});
				
				// メインメニューを開く
				if (StageController.sInstance.CurrentStageIndex == 7)
				{
					GUIManager.Open<Popup_Ending>();
				}
				else
				{
					GUIManager.Open<Menu_Common>();
					GUIManager.Open<Menu_StageSelect>();
				}
			}
			
			break;
			
		default:
			break;
			
		}
	}
}
