/*
 * Pause popup during play. Opening hides the pause button on Menu_GameFace, and closing shows it
 * again. The "Default" animation slides the header in local space, opens both elements and calls
 * OnOpened or OnClosed when the tween ends. Back closes and resumes the game. Retire stops the
 * music, plays the failure sound, closes the popup and the game face, plays the failure logo and,
 * 0.5 s later, returns to stage select and stops the game.
 */
using System;
using UnityEngine;

public class Popup_GamePause : EX2D_GUIController
{
	public GameObject HeaderGroup;
	public GameObject ContentsGroup;
	
	public CommonElement ElemContinue;
	public CommonElement ElemRetire;
	
	public exSpriteFont HeaderText;

	public Vector3 HeaderOpenPos;
	public Vector3 HeaderDefaultPos;
	
	public override void Open(string animationName)
	{
		// The pause button is turned off before base.Open, so it cannot be pressed while the popup
		// is open.
		GUIManager.GetMenu<Menu_GameFace>().SetPauseButton(false);
		base.Open (animationName);
	}

	public override void Close(string animationName)
	{
		GUIManager.GetMenu<Menu_GameFace>().SetPauseButton(true);
		base.Close (animationName);
	}
	
	protected override void AssignLocalizedStrings()
	{
		HeaderText.text = GameString.GetString("PAUSE_HEADER");
		ElemContinue.Title.text = GameString.GetString("PAUSE_CONTINUE");
		ElemRetire.Title.text = GameString.GetString("PAUSE_RETIRE");
	}
	
	protected override void PlayOpenAnimation(string animationName)
	{
		base.PlayOpenAnimation(animationName);
		gameObject.transform.localPosition = Vector3.zero;
		
		if(animationName.Equals("Default"))
		{
			HeaderGroup.transform.localPosition = HeaderOpenPos;
			iTween.MoveTo
			(
				HeaderGroup,
				iTween.Hash(
			    	"position", HeaderDefaultPos,
			        "time", 0.6f,
					"ignoretimescale", true,
					"islocal", true,
				    "loopType", iTween.LoopType.none,
				    "easetype", iTween.EaseType.easeOutExpo,
				    "oncompletetarget", gameObject,
				    "oncomplete", "OnOpened"
			    )
			);
			
			ElemContinue.Open();
			ElemRetire.Open();
		}
	}
	
	public override void OnOpened()
	{
		base.OnOpened();
	}
	
	protected override void PlayCloseAnimation(string animationName)
	{
		base.PlayCloseAnimation(animationName);
		
		if(animationName.Equals("Default"))
		{
			// The header snaps to its resting position first, so the slide-out always starts from
			// the same place.
			HeaderGroup.transform.localPosition = HeaderDefaultPos;
			iTween.MoveTo
			(
				HeaderGroup,
				iTween.Hash(
			    	"position", HeaderOpenPos,
					"ignoretimescale", true,
					"islocal", true,
			        "time", 0.65f,
				    "loopType", iTween.LoopType.none,
				    "easetype", iTween.EaseType.easeOutExpo,
				    "oncompletetarget", gameObject,
				    "oncomplete", "OnClosed"
			    )
			);
			
			ElemContinue.Close();
			ElemRetire.Close();
		}
	}
	
	public override void OnClosed()
	{
		base.OnClosed();
	}
	
	public override void OnButtonPressed(EX2D_Button iButton)
	{
		switch(iButton.name)
		{
		case "ButtonBack":
			Close("Default");
			EL_Singleton<GameManager>.GetInstance().GameResume();
			break;
		case "ButtonRetire":
			SoundController.StopBGM();
			SoundController.PlaySE(SoundController.SEClips.Failure);
			PrepareRetire();
			break;
		default:
			break;
		};
	}
	
	private void PrepareRetire()
	{
		// Time.timeScale is set back to 1 before the failure sequence starts.
		Time.timeScale = 1f;
		Close("Default");
		
		GUIManager.Close<Menu_GameFace>();
		// WaitForReturn runs as the callback when the failure logo is done.
		EL_Singleton<LogoController>.GetInstance().PlayFailedLogo(WaitForReturn);
	}

	private void WaitForReturn()
	{
		Debug.Log("Retire");
	    WaitGenerator.Wait(0.5f, delegate () {
			GUIManager.Open<Menu_Common>();
			GUIManager.Open<Menu_StageSelect>();
		
			// After the menus are back, the game contents are hidden and the game is stopped.
			EL_Singleton<GameManager>.GetInstance().GameContents.SetActive(false);
			EL_Singleton<GameManager>.GetInstance().GameStop();
		});
	}
}
