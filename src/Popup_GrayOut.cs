/*
 * Plain overlay popup with no text and no buttons. Open and close report completion at once,
 * whatever the animation name. Menu_Title opens it before the login bonus, and
 * Popup_LoginBonusConfirm closes it.
 */
using UnityEngine;

public class Popup_GrayOut : EX2D_GUIController
{
	public override void Open(string animationName)
	{
		base.Open (animationName);
		UpdateStatus();
		AssignLocalizedStrings();
	}

	public override void Close(string animationName)
	{
		base.Close (animationName);
	}
	
	protected override void AssignLocalizedStrings()
	{
		
	}

	private void UpdateStatus()
	{
		
	}
	
	protected override void PlayOpenAnimation(string animationName)
	{
		base.PlayOpenAnimation(animationName);
		gameObject.transform.localPosition = Vector3.zero;
		// No "Default" check here, unlike the other popups: every open calls OnOpened straight
		// away.
		OnOpened();
	}

	public override void OnOpened()
	{
		base.OnOpened();
	}

	protected override void PlayCloseAnimation(string animationName)
	{
		base.PlayCloseAnimation(animationName);
		// Every close likewise reports that it is done at once.
		OnClosed();
	}

	public override void OnClosed()
	{
		base.OnClosed();
	}
	
	public override void OnButtonPressed(EX2D_Button iButton)
	{
		switch(iButton.name)
		{
		default:
			break;
		}
	}
}
