/*
 * Shows the item shop, opened either from the menus or from the game-over screen; IsGameMode tells
 * the two apart. Open and Close swap the screen the shop covers: the common menu's lower UI
 * outside game mode, and Menu_GameOver inside it. OnClosed resets IsGameMode, so a caller has to
 * set it before each Open. Opening refreshes the held counts for three items and slides in the
 * header and item rows. Each purchase button passes a fixed product id to
 * ItemShop.requestPurchase.
 */
using System;
using UnityEngine;

public class Menu_Shop : EX2D_GUIController {

	public GameObject HeaderGroup;
	public GameObject ContentsGroup;

	public GameObject GutsGroup;
	public GameObject BombGroup;
	public GameObject AtkGroup;
	public GameObject AdsGroup;

	public exSpriteFont HeaderText;
	public exSpriteFont GutsHeaderText;
	public exSpriteFont GutsDescText;
	public exSpriteFont GutsNumLabelText;
	public exSpriteFont GutsNumText;

	public exSpriteFont BombHeaderText;
	public exSpriteFont BombDescText;
	public exSpriteFont BombNumLabelText;
	public exSpriteFont BombNumText;

	public exSpriteFont AtkHeaderText;
	public exSpriteFont AtksDescText;
	public exSpriteFont AtksNumLabelText;
	public exSpriteFont AtksNumText;

	public exSpriteFont AdsText;

	/// <summary>
	/// Also drives the animations: in game mode the tweens ignore time scale and run without the
	/// staggered delays.
	/// </summary>
	private bool isGameMode = false;
	public bool IsGameMode { 
		get { return isGameMode; }
		set { isGameMode = value; }
	}

	public override void Open(string animationName) {
		// 本日のプレゼントチェック（ショップメニュー）
		PrefsAccessor.LoadDailyPresentStatus();
		// 本日のプレゼントチェックここまで
		
		if (!IsGameMode) {
			GUIManager.GetMenu<Menu_Common>().ShowLowerUI(false);
		} else {
			GUIManager.Close<Menu_GameOver>();
		}
		base.Open(animationName);
		
		// The count labels are only written by UpdateStatus; they don't update on their own after
		// a purchase.
		UpdateStatus();
	}

	public override void Close(string animationName) {
		//ゲームモード遷移からの表示か確認
		if (IsGameMode) {
			GUIManager.Open<Menu_GameOver>();
		} else {
			GUIManager.GetMenu<Menu_Common>().ShowLowerUI(true);
		}
		
		base.Close(animationName);
	}

	protected override void AssignLocalizedStrings() {

		HeaderText.text = GameString.GetString("COMMON_SHOP");
		GutsHeaderText.text = GameString.GetString("SHOP_GUTS");
		GutsDescText.text = GameString.GetString("SHOP_GUTS_DESC");
		GutsNumLabelText.text = GameString.GetString("SHOP_ITEM_POSSESIONS");

		BombHeaderText.text = GameString.GetString("SHOP_BOMB");
		BombDescText.text = GameString.GetString("SHOP_BOMB_DESC");
		BombNumLabelText.text = GameString.GetString("SHOP_ITEM_POSSESIONS");

		AtkHeaderText.text = GameString.GetString("SHOP_ATK");
		AtksDescText.text = GameString.GetString("SHOP_ATK_DESC");
		AtksNumLabelText.text = GameString.GetString("SHOP_ITEM_POSSESIONS");

		AdsText.text = GameString.GetString("SHOP_REMOVE_ADS");
	}
	
	protected override void PlayOpenAnimation (string animationName)
	{
		base.PlayOpenAnimation(animationName);
		this.gameObject.transform.localPosition = Vector3.zero;
		
		if(animationName.Equals("Default"))
		{
			EX2D_GUITransition.HeaderSlideIn(this.HeaderGroup, this.gameObject, this.isGameMode);
			this.SlideContents(true);
		}
	}
	
	public override void OnOpened ()
	{
		base.OnOpened ();

		// The native shop button is switched on once the shop is fully open and off again in
		// OnClosed.
		Native.SetShopMenuButton (true);
	}
	
	protected override void PlayCloseAnimation (string animationName)
	{
		base.PlayCloseAnimation(animationName);
		
		if(animationName.Equals("Default"))
		{
			EX2D_GUITransition.HeaderSlideOut(this.HeaderGroup, this.gameObject, this.isGameMode);
			this.SlideContents(false);
		}
	}
	
	public override void OnClosed ()
	{
		Native.SetShopMenuButton (false);
		// Reset here, so the next Open defaults to menu mode unless the caller sets it again.
		IsGameMode = false;

		base.OnClosed ();
	}
	
	private void SlideContents(bool isOpen)
	{
		// On opening, each row starts at x -550 and eases to x 0 over 0.5 s; closing runs from x 0
		// back to -550. The y values keep the rows stacked at 180, 45, -100 and -210.
		this.GutsGroup.transform.localPosition = isOpen ? new Vector3(-550, 180, 0) : new Vector3(0, 180, 0);
		// Outside game mode, delays of 0.2, 0.3, 0.4 and 0.5 s stagger the rows from top to
		// bottom. In game mode the delays drop to 0, and ignoretimescale lets the tweens run even
		// while time scale is zero.
		iTween.MoveTo(this.GutsGroup, iTween.Hash
		              (
			"position", isOpen ? new Vector3(0, 180, 0) : new Vector3(-550, 180, 0),
			"time", 0.5f,
			"ignoretimescale", this.isGameMode,
			"delay", this.isGameMode ? 0 : 0.2f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutExpo
			));
		
		this.BombGroup.transform.localPosition = isOpen ? new Vector3(-550, 45, 0) : new Vector3(0, 45, 0);
		iTween.MoveTo(this.BombGroup, iTween.Hash
		              (
			"position", isOpen ? new Vector3(0, 45, 0) : new Vector3(-550, 45, 0),
			"time", 0.5f,
			"ignoretimescale", this.isGameMode,
			"delay", this.isGameMode ? 0 : 0.3f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutExpo
			));
		
		this.AtkGroup.transform.localPosition = isOpen ? new Vector3(-550, -100, 0) : new Vector3(0, -100, 0);
		iTween.MoveTo(this.AtkGroup, iTween.Hash
		              (
			"position", isOpen ? new Vector3(0, -100, 0) : new Vector3(-550, -100, 0),
			"time", 0.5f,
			"ignoretimescale", this.isGameMode,
			"delay", this.isGameMode ? 0 : 0.4f,
			"islocal", true,
			"easetype", iTween.EaseType.easeOutExpo
			));
		

		if(Property.enableShopAd)
		{
			this.AdsGroup.transform.localPosition = isOpen ? new Vector3(-550, -210, 0) : new Vector3(0, -210, 0);
			iTween.MoveTo(this.AdsGroup, iTween.Hash
						  (
				"position", isOpen ? new Vector3(0, -210, 0) : new Vector3(-550, -210, 0),
				"time", 0.5f,
				"ignoretimescale", this.isGameMode,
				"delay", this.isGameMode ? 0 : 0.5f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutExpo
				));
		}
		else
		{
			// With shop ads disabled, the ads row is hidden instead of animated, on both open and
			// close.
			this.AdsGroup.SetActive(false);
		}
	}
	
	public override void OnButtonPressed (EX2D_Button iButton)
	{
		Debug.Log("Menu_Shop : " + iButton.name);
		switch(iButton.name)
		{
		case "ButtonBack":
			if(this.IsGameMode)
			{
				this.Close ("Default");
				GUIManager.Open<Menu_GameOver>();
			}
			else
			{
				this.Close ("Default");
				// Stage select opens 0.4 s after the shop's close begins, not at once.
				WaitGenerator.Wait(0.4f, delegate {
					GUIManager.Open<Menu_StageSelect>();
				});
			}
			break;
		// Button names map one to one to product ids: Guts to guts1-4, Bomb to bomb1-4, Atk to
		// booster1-4, and the ads remover to removeads. Any other name does nothing.
		case "ButtonGuts1":
			ItemShop.requestPurchase("guts1");break;
		case "ButtonGuts2":
			ItemShop.requestPurchase("guts2");break;
		case "ButtonGuts3":
			ItemShop.requestPurchase("guts3");break;
		case "ButtonGuts4":
			ItemShop.requestPurchase("guts4");break;
		case "ButtonBomb1":
			ItemShop.requestPurchase("bomb1");break;
		case "ButtonBomb2":
			ItemShop.requestPurchase("bomb2");break;
		case "ButtonBomb3":
			ItemShop.requestPurchase("bomb3");break;
		case "ButtonBomb4":
			ItemShop.requestPurchase("bomb4");break;
		case "ButtonAtk1":
			ItemShop.requestPurchase("booster1");break;
		case "ButtonAtk2":
			ItemShop.requestPurchase("booster2");break;
		case "ButtonAtk3":
			ItemShop.requestPurchase("booster3");break;
		case "ButtonAtk4":
			ItemShop.requestPurchase("booster4");break;
		case "ButtonAdsRemover":
			ItemShop.requestPurchase("removeads");break;
		default:
			break;
		}
	}
	
	public void UpdateStatus()
	{
		// The shop labels say Guts and Atk, but the counts are read under the item keys Life and
		// PowerBoost.
		this.GutsNumText.text = ItemController.GetInstance().GetItemCount("Life").ToString();
		this.BombNumText.text = ItemController.GetInstance().GetItemCount("Bomb").ToString();
		this.AtksNumText.text = ItemController.GetInstance().GetItemCount("PowerBoost").ToString();
	}
}
