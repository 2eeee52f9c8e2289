/*
 * Popup for low guts. Its back and retire buttons just close it, while the get-guts button also
 * closes the stage confirmation and opens the shop outside game mode.
 */
using UnityEngine;

public class Menu_LowGuts : EX2D_GUIController
{
    public GameObject ContentsGroup;
	public exSpriteFont Desc;
    public exSpriteFont GetGutsText;
    public exSpriteFont BackText;

    private bool isGutsEmpty;

    public override void Open(string animationName)
	{
        // Localized strings are set right after the base open.
        base.Open(animationName);
        UpdateStatus();
        AssignLocalizedStrings();
	}

	public override void Close(string animationName)
	{
		base.Close(animationName);
	}

	protected override void AssignLocalizedStrings()
	{
        Desc.text = GameString.GetString("SELECT_LOW_GUTS_DESC");
        GetGutsText.text = GameString.GetString("GAME_BUY");
        BackText.text = GameString.GetString("SELECT_LOW_GUTS_BACK");
	}

    private void UpdateStatus()
    {

    }

	protected override void PlayOpenAnimation(string animationName)
	{
		base.PlayOpenAnimation(animationName);

		gameObject.transform.localPosition = Vector3.zero;

        // Only "Default" slides the contents group in; any other animation name just resets the
        // position.
        if (animationName.Equals("Default"))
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

		if (animationName.Equals("Default"))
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
		switch (iButton.name) {
		    case "ButtonBack":
		    case "ButtonRetire":
			    Close("Default");
				break;
		    case "ButtonGetGuts":
				Close("Default");
                GUIManager.Close<Menu_StageConfirm>("Default");
                // IsGameMode false marks the shop as opened from outside a running game, unlike
                // the game-over path, which sets it true.
                GUIManager.GetMenu<Menu_Shop>().IsGameMode = false;
                GUIManager.Open<Menu_Shop>();
			    break;

		    default:
			    break;
		    }
	}
}
