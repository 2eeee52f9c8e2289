/*
 * Title screen. Start closes it, opens the common menu and stage select, runs the login bonus
 * check, and updates the common menu for removed ads when its controller is enabled. The "Default"
 * open and close have no tween and call OnOpened and OnClosed right away.
 */
using System;
using UnityEngine;

public class Menu_Title : EX2D_GUIController
{
	public LoginController login;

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
			// No transition here, so the menu reports that it is open at once.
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
			Native.applicationQuit();
			break;
		case "ButtonStart":
			Close("Default");
			GUIManager.Open<Menu_Common>();
			GUIManager.Open<Menu_StageSelect>();
			
			// ログインボーナスチェック
			CheckLoginBonus();

			// AdjustByAdsRemoved is called only when Menu_Common reports that its controller is
			// enabled.
			if(GUIManager.GetMenu<Menu_Common>().ControllerEnabled)
				GUIManager.GetMenu<Menu_Common>().AdjustByAdsRemoved();
			break;
		}
	}

	private void CheckLoginBonus()
	{
		// A fresh copy of the prefab is made for each check, and it is destroyed when the check
		// calls back, whether the bonus is shown or not.
		LoginController loginCheck = (LoginController)Instantiate(login);
		
		// ログインボーナスチェック
		loginCheck.init(delegate()
			{
				// The bonus popups open only while GameManager.Status is Stop. The gray overlay
				// opens first, and Popup_LoginBonusConfirm closes it at the end of the chain.
				if (GameManager.Status == GameStatus.Stop) 
				{
					// ログインボーナス表示
					GUIManager.OpenPopup<Popup_GrayOut>();
					GUIManager.OpenPopup<Popup_LoginBonus>();
				}
				Destroy(loginCheck.gameObject);
			});
	}
}
