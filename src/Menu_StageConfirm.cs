/*
 * Confirms a stage before play, showing guts and booster sections, the held booster count, and OK
 * and Cancel buttons that slide in on open and out on close. BackButtonLocked and BoostUsed are
 * reset on every Open. The first accepted Cancel or OK sets the lock, so neither button can act
 * again until the next Open. OK needs at least one Life, spends it and starts the game through
 * GameManager. The boost button opens the boost confirm or a no-boost notice, and OnBoostUsed
 * records the choice.
 */
using UnityEngine;

public class Menu_StageConfirm : EX2D_GUIController {

	//オブジェクト
	public GameObject HeaderGroup;
	public GameObject GutsGroup;
	public GameObject BoosterGroup;
	public GameObject ButtonOK;
	public GameObject ButtonCancel;
	
	//テキスト
	public exSpriteFont HeaderText;
	public exSpriteFont OKText;
	public exSpriteFont CancelText;
	public exSpriteFont GutsDescText;
	public exSpriteFont BoostDescText;
	public exSpriteFont BoostCountHead;
	public exSpriteFont BoostCount;
	public exSpriteFont UseButtonText;

	/// <summary>
	/// Set by OnBoostUsed; it blocks a second boost confirm within the same opening.
	/// </summary>
	public bool BoostUsed;
	/// <summary>
	/// Active while boost use is locked. Only SetBoostUseLock(false) turns it off again, so Open
	/// leaves it as it was unless it needs to lock.
	/// </summary>
	public GameObject LockBoostUse;
	private bool BackButtonLocked = false;

	public override void Open(string animationName) {
		base.Open (animationName);
		
		this.BoostCount.text = "" + ItemController.GetInstance().GetItemCount("PowerBoost");
		this.BoostUsed = false;
		this.BackButtonLocked = false;
		
		// Locks only when both counts are zero or less; if either item remains, the lock keeps its
		// last state.
		if (ItemController.GetInstance().GetItemCount("PowerBoost") <= 0 && ItemController.GetInstance().GetItemCount("Life") <= 0){
			SetBoostUseLock(true);
		}
	}

	public override void Close(string animationName) {
		base.Close(animationName);
	}

	protected override void AssignLocalizedStrings() {
		this.HeaderText.text = GameString.GetString("COMMON_STAGE_CONF");
		
		this.OKText.text = GameString.GetString("SYSTEM_OK");
		this.CancelText.text = GameString.GetString("SYSTEM_CANCEL");
		
		this.GutsDescText.text = GameString.GetString("SELECT_GUTS");
		this.BoostDescText.text = GameString.GetString("SELECT_BOOST");
		this.BoostCountHead.text = GameString.GetString("SELECT_COUNT");
		this.UseButtonText.text = GameString.GetString("SELECT_USE_BUTTON");
	}
	
	protected override void PlayOpenAnimation (string animationName)
	{
		base.PlayOpenAnimation(animationName);
		this.gameObject.transform.localPosition = Vector3.zero;
		
		if(animationName.Equals("Default"))
		{
			EX2D_GUITransition.HeaderSlideIn(this.HeaderGroup, this.gameObject);
			this.SlideContents(true);
			this.SlideButtons(true);
		}
	}
	
	public override void OnOpened ()
	{
		base.OnOpened ();
	}
	
	protected override void PlayCloseAnimation (string animationName)
	{
		base.PlayCloseAnimation(animationName);
			
		if(animationName.Equals("Default"))
		{
			this.SlideContents(false);
			this.SlideButtons(false);
			// The header slides out in the same call that starts the content and button slides.
			this.OnClosedElements ();
		}
	}
	
	private void OnClosedElements()
	{
		EX2D_GUITransition.HeaderSlideOut(this.HeaderGroup, this.gameObject);	
	}
	
	public override void OnClosed ()
	{
		base.OnClosed ();
	}
	
	private void SlideContents(bool isOpen)
	{
		// The rows move between x -800 and x -200 over 0.4 s, with the booster row 0.1 s behind.
		this.GutsGroup.transform.localPosition = isOpen ? new Vector3(-800, 155, -5) : new Vector3(-200, 155, -5);
		iTween.MoveTo(this.GutsGroup, iTween.Hash
		              (
			"position", isOpen ? new Vector3(-200, 155, -5) : new Vector3(-800, 155, -5),
			"time", 0.4f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutExpo
			));
		
		this.BoosterGroup.transform.localPosition = isOpen ? new Vector3(-800, 0, -5) : new Vector3(-200, 0, -5);
		iTween.MoveTo(this.BoosterGroup, iTween.Hash
		              (
			"position", isOpen ? new Vector3(-200, 0, -5) : new Vector3(-800, 0, -5),
			"time", 0.4f,
			"delay", 0.1f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutExpo
			));
	}
	
	private void SlideButtons(bool isOpen)
	{
		// The buttons rise from y -550 to -152 over 0.6 s, with Cancel 0.15 s after OK; closing
		// reverses the path.
		this.ButtonOK.transform.localPosition = isOpen ? new Vector3(-117, -550, -1) : new Vector3(-117, -152, -1);
		iTween.MoveTo(this.ButtonOK, iTween.Hash
		              (
			"position", isOpen ? new Vector3(-117, -152, -1) : new Vector3(-117, -550, -1),
			"time", 0.6f,
			"delay", 0.0f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutExpo
			));
		
		this.ButtonCancel.transform.localPosition = isOpen ? new Vector3(117, -550, -1) : new Vector3(117, -152, -1);
		iTween.MoveTo(this.ButtonCancel, iTween.Hash
		              (
			"position", isOpen ? new Vector3(117, -152, -1) : new Vector3(117, -550, -1),
			"time", 0.6f,
			"delay", 0.15f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutExpo
			));
	}
	
	public override void OnButtonPressed (EX2D_Button iButton)
	{
		switch(iButton.name)
		{
		case "ButtonBack":
		case "ButtonCancel":
			// The lock makes repeated presses during the close open stage select only once, 0.25 s
			// later.
			if(!this.BackButtonLocked)
			{
				this.Close ("Default");
				WaitGenerator.Wait(.25f, delegate {
					GUIManager.Open<Menu_StageSelect>();
				});
				this.BackButtonLocked = true;
			}
			break;
		case "ButtonBoost":
			// Example: with 2 boosts and 0 lives, nothing opens. With 0 boosts, the no-boost
			// notice opens whatever BoostUsed is.
			if(!this.BoostUsed && ItemController.GetInstance().GetItemCount("PowerBoost") > 0 && ItemController.GetInstance().GetItemCount("Life") > 0)
			{
				GUIManager.Open<Menu_UseBoostConfirm>();
			}
			else if(ItemController.GetInstance().GetItemCount("PowerBoost") <= 0)
			{
				GUIManager.Open<Menu_OnNoBoost>();
			}
			break;
		case "ButtonOK":
			if(this.BackButtonLocked) break;
			if(ItemController.GetInstance().GetItemCount("Life") <= 0){
				GUIManager.Open<Menu_LowGuts>();
				break;
			}			

			// A life is consumed before the game starts. The back lock below then keeps Cancel
			// from leaving, and OK from starting again, after the start.
			PlayerController.GetInstance().UseItemLife();
			EL_Singleton<GameManager>.GetInstance().GameStartCoroutine(this);
			this.BackButtonLocked = true;
			break;
		}
	}

	public void OnBoostUsed()
	{
		this.BoostUsed = true;
		// The item count itself is not changed here; the label shows it less one, so with 3 boosts
		// held it reads 2.
		BoostCount.text = (ItemController.GetInstance().GetItemCount("PowerBoost") - 1).ToString ();
		this.SetBoostUseLock(true);
	}
	
	public void SetBoostUseLock(bool isLock)
	{
		LockBoostUse.SetActive(isLock);
	}
}
