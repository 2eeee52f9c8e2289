/*
 * Life recovery popup. Calling SetGameMode(true) before it opens makes its close resume the game.
 * Back closes it; Half and Full do nothing in this code.
 */
using System;
using UnityEngine;

public class Popup_LifeRecovery : EX2D_GUIController
{
	private bool isGameMode;
	
	public void SetGameMode(bool flag)
	{
		isGameMode = flag;
	}

	public override void Open(string animationName)
	{
		base.Open (animationName);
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
			OnOpened();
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
			// OnClosed, and so the resume, runs here only for "Default".
			OnClosed();
		}
	}

	public override void OnClosed()
	{
		if(isGameMode)
		{
			// The flag is cleared before resuming, so only the first close after SetGameMode(true)
			// resumes the game.
			isGameMode = false;
			EL_Singleton<GameManager>.GetInstance().GameResume();
		}
		base.OnClosed();
	}
	
	public override void OnButtonPressed(EX2D_Button iButton)
	{
		switch(iButton.name)
		{
		case "ButtonBack":
			Close("Default");
	        break;
		case "ButtonHalf":
			break;
		case "ButtonFull":
			break;
        default:
            break;
		};
	}
}
