/*
 * Runs the shared top and bottom bars of the main menu screens: the level and honor labels, the
 * guts indicator, the heal timer and four navigation buttons. Open initializes the player
 * controller and fills localized labels before handing over to the base class, and
 * PlayOpenAnimation slides the bars in, calls OnOpened at once and refreshes the status. Each
 * update polls IntervalHealer, refreshing the full status when its count changed and otherwise
 * only the remaining-time text. Button presses switch to other menus by button name.
 */
using System;
using UnityEngine;
using ex2D;

public class Menu_Common : EX2D_GUIController {

	// GameObjects .................................................
	public GameObject UpperGroup;
	public GameObject LowerGroup;
	public GameObject AchieveGroup;
	public GameObject RankingGroup;
	public GameObject ShopGroup;
	public GameObject OtherGroup;

	// Text
	public GutsIndicator	Guts;
	public exSpriteFont	LevelText;
	public exSpriteFont	HonorText;

	public exSpriteFont	HealTimeText;
	public exSpriteFont	GutsText;
	public exSpriteFont	HealTimeLabelText;
	
	public exSpriteFont	AchievementText;
	public exSpriteFont	RankingText; 
	public exSpriteFont	ShopText;    
	public exSpriteFont	OtherText;   

	public Vector3 LowerDefaultPos;
	public Vector3 LowerDefaultNoAdsPos;

	//	Open
	public override void Open(string animationName) {
		// The player controller is initialized before the base open, so anything the open path
		// reads from the player already has its state.
		EL_Singleton<PlayerController>.GetInstance().Initialize();
		AssignLocalizedStrings ();
		base.Open(animationName);
	}
	
		//	Close
	public override void Close(string animationName) {
		base.Close(animationName);
	}

	//	文字列を言語に合わせて入力
	protected override void AssignLocalizedStrings() {
		HealTimeLabelText.text = GameString.GetString ("COMMON_HEAL_TIME_LABEL");
	}

	public void AdjustByAdsRemoved()
	{
		// Chooses between the two serialized positions for the lower bar, depending on whether ads
		// were removed in the saved preferences.
		LowerGroup.transform.localPosition = PrefsAccessor.GetAdsRemoved() ? LowerDefaultNoAdsPos : LowerDefaultPos;
	}


	protected override	void	PlayOpenAnimation(string animationName)	{
		base.PlayOpenAnimation(animationName);
		
		// Resets this menu's root to the local origin before any bars are moved.
		gameObject.transform.localPosition = Vector3.zero;
		
		// "Default" brings in both bars, while "FromResult" brings in only the upper bar and
		// leaves the lower groups where they are. Any other name moves nothing and skips OnOpened,
		// but the status below is still refreshed.
		if(animationName.Equals("Default"))	{
			ShowUpperUI(true);
			ShowLowerUI(true);
			Guts.Show();
			OnOpened();  // アニメーションがないのでその場で OnOpend 

		}else if(animationName.Equals("FromResult"))	{

			ShowUpperUI(true);
			Guts.Show();
			OnOpened();  // アニメーションがないのでその場で OnOpend 

		}


		UpdateStatus();
	}

	public override	void	OnOpened()	{  // super
		base.OnOpened();
	}
	
	
	protected override	void	PlayCloseAnimation(string animationName)	{
		base.PlayCloseAnimation(animationName);

		// Closing has no animation, so "Default" reports closed right away and moves no bars.
		if(animationName.Equals("Default"))	{
			OnClosed();
		}
	}
	
	public override	void	OnClosed()	{ // Super
		base.OnClosed();
	}
	
	
	public void ShowUpperUI(bool isOpen)	{
		// The start position is set before the tween so the slide always begins from a known spot.
		// Opening moves from y=570 down to 490 in 0.5s, and closing does the reverse.
		UpperGroup.transform.localPosition	= isOpen ? new Vector3(0, 570, 0) : new Vector3(0, 490, 0);
		iTween.MoveTo(UpperGroup, iTween.Hash(
			"position",		isOpen ? new Vector3(0, 490, 0) : new Vector3(0, 570, 0),
			"time", 		0.5f,
			"islocal", 		true,
			"easetype",		iTween.EaseType.easeOutCubic
			)
		);	
	}
	
	public void ShowLowerUI(bool isOpen)	{
		// The four lower groups sit at x = -156, -52, 52 and 156 and slide between y=-185 and y=0.
		// Opening delays them by 0.3, 0.2, 0.1 and 0 seconds, so the right-most rises first.
		// Closing uses 0, 0.1, 0.2 and 0.3, so the left-most drops first.
		AchieveGroup.transform.localPosition	= isOpen ? new Vector3(-156, -185, 0)	: new Vector3(-156, 0, 0);
		iTween.MoveTo(AchieveGroup, iTween.Hash(
			"position",		isOpen ? new Vector3(-156, 0, 0) : new Vector3(-156, -185, 0),
			"time", 		0.5f,
			"delay", 		isOpen ? 0.3f : 0f,
			"islocal", 		true,
			"easetype",		iTween.EaseType.easeOutExpo
		));
		
		RankingGroup.transform.localPosition	= isOpen ? new Vector3(-52, -185, 0)	: new Vector3(-52, 0, 0);
		iTween.MoveTo(RankingGroup, iTween.Hash(
			"position",		isOpen ? new Vector3(-52, 0, 0) : new Vector3(-52, -185, 0),
			"time", 		0.5f,
			"delay", 		isOpen ? 0.2f : 0.1f,
			"islocal", 		true,
			"easetype",		iTween.EaseType.easeOutExpo
		));
		
		ShopGroup.transform.localPosition		= isOpen ? new Vector3(52, -185, 0)	: new Vector3(52, 0, 0);
		iTween.MoveTo(ShopGroup, iTween.Hash(
			"position",		isOpen ? new Vector3(52, 0, 0) : new Vector3(52, -185, 0),
			"time", 		0.5f,
			"delay", 		isOpen ? 0.1f : 0.2f,
			"islocal", 		true,
			"easetype",		iTween.EaseType.easeOutExpo
		));
		
		OtherGroup.transform.localPosition		= isOpen ? new Vector3(156, -185, 0)	: new Vector3(156, 0, 0);
		iTween.MoveTo(OtherGroup, iTween.Hash(
			"position",		isOpen ? new Vector3(156, 0, 0) : new Vector3(156, -185, 0),
			"time", 		0.5f,
			"delay", 		isOpen ? 0f : 0.3f,
			"islocal", 		true,
			"easetype",		iTween.EaseType.easeOutExpo
		));
	}


	// Button Press
	
	// virtual
	public	override	void OnButtonPressed(EX2D_Button iButton) {

		Debug.Log ("Common "+iButton.name);
		// The match is on the pressed button's GameObject name, so renaming a button in the scene
		// breaks its route. Names not listed here are ignored.
		switch(iButton.name)
		{
		// MapSelect
		case "ButtonStageSelect":
			GUIManager.SwitchMenu<Menu_StageSelect>("Default", 0.4f);
			break;
			
			// Ranking
		case "ButtonRanking":
			GUIManager.SwitchMenu<Menu_Ranking>("Default", 0.4f);
			break;

			// Purchase
		case "ButtonShop":
			GUIManager.SwitchMenu<Menu_Shop>("Default", 0.4f);
			break;

			// Other
		case "ButtonOther":
			GUIManager.SwitchMenu<Menu_Other>("Default", 0.4f);
			break;

		default:
			break;

		}
	}

	
	// Update
	protected override	void	OnUpdateSub()
	{
		if(!ControllerEnabled)	{
			return;
		}

		// HP回復処理
		if(IntervalHealer.IsCountUpdated())
		{
			// The flag is cleared before the refresh so each count change causes exactly one full
			// UpdateStatus.
			IntervalHealer.SetCountUpdated(false);
			UpdateStatus();
		}
		else if(ControllerEnabled)
		{
			HealTimeText.text = IntervalHealer.GetTimeRemaining();
		}
	}

	public void UpdateStatus()
	{
		// Level is a zero-based index into MasterAccessor.Level, while the label shows it one
		// higher. For example, level 0 shows "1" and looks up its honor text through
		// Level[0].Name.
		int level	= EL_Singleton<PlayerController>.GetInstance().Level;
		
		Guts.SetValue(EL_Singleton<ItemController>.GetInstance().GetItemCount("Life"));
		
		LevelText.text		= (level+1).ToString();
		HonorText.text		= GameString.GetString(MasterAccessor.Level[level].Name);
	}


}
