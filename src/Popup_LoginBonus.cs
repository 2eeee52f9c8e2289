/*
 * Daily login bonus on a seven-day cycle. On open it reads the saved day (0 to 6), saves the next
 * one, locks the icons for earlier days, shows the day number and grants that day's item. Half a
 * second later it locks and animates today's icon. OK or Back closes it and opens
 * Popup_LoginBonusConfirm.
 */
using System;
using UnityEngine;

public class Popup_LoginBonus : EX2D_GUIController
{
	private const string ITEM_BOMB = "Bomb";
	private const string ITEM_BOOST = "PowerBoost";
	private const string ITEM_LIFE = "Life";
	private const string ITEM_BOTH = "Boost_and_Bomb";

	public GameObject ButtonOK;
	public BonusIcon[] BonusIcons;
	public exSpriteFont HeaderText;
	public exSpriteFont LoginBonusText;

	public override void Open(string animationName)
	{
		base.Open (animationName);
		
		int loginCnt = PrefsAccessor.GetLoginCount();
		// The next day is saved before the grant, so closing early still advances the cycle.
		// Example: saved 6 becomes 0, and today is day 7.
		PrefsAccessor.SetLoginCount((loginCnt + 1) % 7);
		for(int i = 0; i < BonusIcons.Length; i++)
		{
			// Icons before today are locked; today's icon and later ones are left open for now.
			BonusIcons[i].SetLock(i < loginCnt);
		}
		
		// The delegate keeps loginCnt, so today's icon is locked and animated after the 0.5 s
		// wait.
		WaitGenerator.Wait(0.5f, delegate () {
			BonusIcons[loginCnt].SetLock(true);
			BonusIcons[loginCnt].AnimationLockIcon();
		});
		
		string str = GameString.GetString("GET_DAILY_BONUS_COUNT");
		// The format placeholder gets the day from 1 to 7.
		HeaderText.text = string.Format(str, loginCnt + 1);
		LoginBonusText.text = GameString.GetString("COMMON_LOGINBONUS");
		ApplyLoginBonus(loginCnt);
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
			
			GUIManager.OpenPopup<Popup_LoginBonusConfirm>();
			break;
		default:
			break;
		}
	}
	
	private void ApplyLoginBonus(int loginCnt)
	{
		// Seven entries, one for each value of loginCnt mod 7; day 7 (index 6) gives both a boost
		// and a bomb.
		string[] bonusItem = {
			ITEM_BOMB,
			ITEM_BOOST,
			ITEM_LIFE,
			ITEM_BOMB,
			ITEM_BOOST,
			ITEM_LIFE,
			ITEM_BOTH
		};
		
		switch(bonusItem[loginCnt])
		{
		case ITEM_BOMB:
			// 폭탄 1개 획득
			EL_Singleton<ItemController>.GetInstance().AddItem(ITEM_BOMB, 1, true);
			Debug.Log(" Login Bonus : Bomb 1");
			break;
		case ITEM_LIFE:
			// 라이프 3개 획득
			EL_Singleton<ItemController>.GetInstance().AddItem(ITEM_LIFE, 3, true);
			Debug.Log(" Login Bonus : Life 3");
			break;
		case ITEM_BOOST:
			// 부스트 1개 획득
			EL_Singleton<ItemController>.GetInstance().AddItem(ITEM_BOOST, 1, true);
			Debug.Log(" Login Bonus : Boost 1");
			break;
		case ITEM_BOTH:
			// 폭탄 1, 부스트 1 획득
			EL_Singleton<ItemController>.GetInstance().AddItem(ITEM_BOOST, 1, true);
			EL_Singleton<ItemController>.GetInstance().AddItem(ITEM_BOMB, 1, true);
			Debug.Log(" Login Bonus : Bomb");
			break;
		default:
			Debug.LogError("Item Names Undefined");
			break;
		}
	}
}
