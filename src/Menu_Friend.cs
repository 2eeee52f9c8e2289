/*
 * Shows the friend-invite screen, where the player creates an invite code or enters one, along
 * with the remaining invite count. Opening slides in the header, two option elements and a frame,
 * and OnOpened then asks the native layer to check invites. The IFriendReceiver methods respond to
 * invite results by saving counters in PrefsAccessor, granting items through AddFriendReward and
 * showing a dialog.
 */
using System;
using UnityEngine;
using ex2D;

public class Menu_Friend : EX2D_GUIController, IFriendReceiver 
{

	public GameObject HeaderGroup;
	public GameObject	FrameGroup;
	
	public exSpriteFont	HeaderText;
	public exSpriteFont	InviteText;
	public exSpriteFont	InputIDText;
	public exSpriteFont	DescText;
	public exSpriteFont	CountText;
	
	public OtherElement	ElemCreate;
	public OtherElement	ElemInput;

	public override	void	Open(string animationName) {
		base.Open(animationName);
		UpdateInviteCount();	
	}
	
	public override	void	Close(string animationName) {
		base.Close(animationName);
	}
	
	protected override	void	AssignLocalizedStrings() {
		HeaderText.text		= GameString.GetString("COMMON_FRIEND");	
		InviteText.text		= GameString.GetString("FRIEND_INVITE");	
		InputIDText.text	= GameString.GetString("FRIEND_INPUT_ID");	
		DescText.text		= GameString.GetString("FRIEND_DESC");	
	}
	
	protected override	void	PlayOpenAnimation(string animationName)	{
		base.PlayOpenAnimation(animationName);
		
		gameObject.transform.localPosition = Vector3.zero;
		
		if(animationName.Equals("Default"))	{
	
			EX2D_GUITransition.HeaderSlideIn(HeaderGroup,null);
			
			// Only ElemCreate carries the OnOpened callback, so OnOpened runs once, when that
			// element finishes opening.
			ElemCreate.Open(OnOpened);
			ElemInput.Open(null);
			
			// The frame starts off-screen at x=-600 and slides to x=0 over 0.3s. Closing reverses
			// this path.
			FrameGroup.transform.localPosition		= new Vector3(-600, 135, 0);
			iTween.MoveTo(FrameGroup, iTween.Hash(
				"position",		new Vector3(0, 135, 0),
				"time", 		0.3f,
				"delay", 		0f,
				"islocal", 		true,
				"easetype",		iTween.EaseType.easeOutExpo
			));
			
			

		}
	}


	public override	void	OnOpened()	{
		base.OnOpened();
		Native.RequestInviteCheck();	
	}
	
	
	protected override	void	PlayCloseAnimation(string animationName)	{
		base.PlayCloseAnimation(animationName);
		
		if(animationName.Equals("Default"))	{
			
			EX2D_GUITransition.HeaderSlideOut(HeaderGroup,this.gameObject);
			
			
			ElemCreate.Close(null);
			ElemInput.Close(null);
			
			FrameGroup.transform.localPosition		= new Vector3(0, 135, 0);
			iTween.MoveTo(FrameGroup, iTween.Hash(
				"position",		new Vector3(-600, 135, 0),
				"time", 		0.3f,
				"delay", 		0f,
				"islocal", 		true,
				"easetype",		iTween.EaseType.easeOutExpo
			));


		}
	}
	
	public override	void	OnClosed()	{
		base.OnClosed();
	}
	
	
	// Button Press
	public	override	void OnButtonPressed(EX2D_Button iButton) {
	
		switch(iButton.name) {
			// Back
			case "ButtonBack":
				Close("Default");
				// The 0.8s wait lets this menu's close finish before Menu_Other opens.
				WaitGenerator.Wait(0.8f, delegate() { GUIManager.Open<Menu_Other>();});
				break;

			case "ButtonCreateCode":
				Native.RequestInviteCreate();
				break;

			case "ButtonInputCode":
				Native.ShowInviteInput();
				break;

			default:
				break;
			}
		
	}
	
	public void UpdateInviteCount(){
			string typeTemplate = GameString.GetString("FRIEND_COUNT");
			CountText.text = string.Format(typeTemplate,PrefsAccessor.GetRestFriendInviteCount());
	}
	
	public void InvitationSucceed(string val){
		Debug.Log("Invitation Succeeded");
		// The used flag is saved before the reward is granted, so the saved preferences record
		// that the code was used.
		PrefsAccessor.SetFriendCodeUsed(true);
		PrefsAccessor.Save();
		AddFriendReward(1);
		
		string typeTemplate = GameString.GetString("FRIEND_INVITE_REWARD");
		// The reward text gets 1 for both of its placeholders, matching the single reward set
		// granted just above. The no-op callback is assigned after opening and replaces any
		// callback left on the shared dialog.
		GUIManager.GetMenu<Common_Dialog>().OpenDialog("Default",string.Format(typeTemplate,1,1),EX2D_DialogType.OK);
		GUIManager.GetMenu<Common_Dialog>().CallBack = delegate(EX2D_DialogButtonType buttonType) {};
	}
	
	public void InvitationOwnerSucceed(string count){
		Debug.Log("Invitation Owner Succeeded");
		// int.Parse throws on text that is not a whole number. A count above INVITAION_LIMIT is
		// ignored entirely and nothing is stored.
		int val =int.Parse(count);
		if(val <= Consts.INVITAION_LIMIT){
			PrefsAccessor.SetFriendInviteCount(val);
			PrefsAccessor.Save();
			
			// Only the part not rewarded yet is paid out. For example, a total of 3 with 1 already
			// received grants 2 and raises the received count to 3, while a total equal to or
			// below the received count grants nothing.
			int nowCount = val-PrefsAccessor.GetFriendAlreadyReceived();
		
			if(nowCount > 0){
				AddFriendReward(nowCount);
				PrefsAccessor.SetFriendAlreadyReceived(PrefsAccessor.GetFriendAlreadyReceived()+nowCount);
				
				string typeTemplate;
				// The plural template is used only for language index 1, and only when more than
				// one reward is granted.
				if(Property.LanguageIndex == 1 && nowCount > 1){
					typeTemplate = GameString.GetString("FRIEND_INVITE_REWARD_MULTI");
				}else{
					typeTemplate = GameString.GetString("FRIEND_INVITE_REWARD");
				}
				GUIManager.GetMenu<Common_Dialog>().OpenDialog("Default",string.Format(typeTemplate,nowCount,nowCount),EX2D_DialogType.OK);
				// Closing the dialog refreshes the invite count text with the newly saved value.
				GUIManager.GetMenu<Common_Dialog>().CallBack = delegate(EX2D_DialogButtonType buttonType) {UpdateInviteCount();};
			}			
		}
	}
	
	private void AddFriendReward(int incentiveCount){
		// Each invite grants one Bomb and one PowerBoost, so a count of 2 adds two of each.
		int tmp = 1 * incentiveCount;
		EL_Singleton<ItemController>.GetInstance().AddItem("Bomb" ,tmp,true);
		EL_Singleton<ItemController>.GetInstance().AddItem("PowerBoost",tmp,true);
		
	}
	
	
	
}
