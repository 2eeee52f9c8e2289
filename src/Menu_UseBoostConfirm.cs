/*
 * Confirmation popup for using a boost. On open its texts are filled from GameString. YES reopens
 * Menu_StageConfirm without animation, calls OnBoostUsed on the StageConfirm reference and closes
 * itself; NO and Back close it and reopen Menu_StageConfirm the same way.
 */
using System;
using UnityEngine;

public class Menu_UseBoostConfirm : EX2D_GUIController
{
	public GameObject ContentsGroup;
	public exSpriteFont Desc;
	public exSpriteFont YesText;
	public exSpriteFont NoText;
	
	public Menu_StageConfirm StageConfirm;

	public override void Open(string animationName)
	{
		base.Open (animationName);
		UpdateStatus();
		// Texts are set after base.Open, on every open, so they follow the current language.
		AssignLocalizedStrings();
	}

	public override void Close(string animationName)
	{
		base.Close (animationName);
	}
	
	protected override void AssignLocalizedStrings()
	{
		Desc.text = GameString.GetString("BOOST_USE_CONFIRM_DESC");
		YesText.text = GameString.GetString("BOOST_USE_CONFIRM_YES");
		NoText.text = GameString.GetString("BOOST_USE_CONFIRM_NO");
	}

	private void UpdateStatus()
	{
		
	}
	
	protected override void PlayOpenAnimation(string animationName)
	{
		base.PlayOpenAnimation(animationName);
		gameObject.transform.localPosition = Vector3.zero;
		
		if(animationName.Equals("Default"))
		{
			EX2D_GUITransition.ContentsSlideIn(ContentsGroup, gameObject, true);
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
			EX2D_GUITransition.ContentsSlideOut(ContentsGroup, gameObject, true);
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
		case "ButtonYES":
			// Here Menu_StageConfirm is opened and told about the boost before this popup closes;
			// the NO branch closes first and opens second.
			GUIManager.Open<Menu_StageConfirm>("None");
			StageConfirm.OnBoostUsed();
			Close("Default");
	        break;
		case "ButtonNO":
        case "ButtonBack":
			Close("Default");
			GUIManager.Open<Menu_StageConfirm>("None");
			break;
		default:
			break;
		}
	}
}
