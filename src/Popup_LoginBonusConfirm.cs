/*
 * Follow-up to the login bonus. It marks the day just granted and, on OK or Back, closes itself
 * along with the gray overlay.
 */
using System;
using UnityEngine;

public class Popup_LoginBonusConfirm : EX2D_GUIController
{
	public DailyBonusIcon[] BonusIcons;
	
	public override void Open(string animationName)
	{
		base.Open (animationName);
		
		int loginCnt = PrefsAccessor.GetLoginCount();
		// Popup_LoginBonus has already saved the next day, so one step back gives the day just
		// granted; adding 7 keeps it non-negative. Example: saved 0 gives 6.
		int targetIdx = (loginCnt + 7 - 1) % 7;
		for(int i = 0; i < BonusIcons.Length; i++)
		{
			// Only that day's icon gets SetLock(true); every other icon gets false.
			BonusIcons[i].SetLock(i == targetIdx);
		}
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
			OnClosed();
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
		case "ButtonOK":	
			Close("Default");
			// Closes the overlay that Menu_Title opened before the bonus popup.
			GUIManager.ClosePopup<Popup_GrayOut>();
			break;
		default:
			break;
		}
	}
}
