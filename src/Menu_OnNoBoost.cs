/*
 * Confirmation popup. "Yes" closes it together with the stage confirmation and opens the shop.
 * "No" or back closes it and reopens the stage confirmation with the "None" animation. Localized
 * strings are assigned on every open.
 */
using UnityEngine;

public class Menu_OnNoBoost : EX2D_GUIController
{
    public GameObject ContentsGroup;
	public exSpriteFont Desc;
	public exSpriteFont YesText;
	public exSpriteFont NoText;

    public override void Open(string animationName)
    {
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
        Desc.text = GameString.GetString("ON_NO_BOOST_DESC");
        YesText.text = GameString.GetString("ON_NO_BOOST_YES");
        NoText.text = GameString.GetString("ON_NO_BOOST_NO");
    }

    private void UpdateStatus()
    {

    }

    protected override void PlayOpenAnimation(string animationName)
    {
        base.PlayOpenAnimation(animationName);

        gameObject.transform.localPosition = Vector3.zero;

        // Only the "Default" animation slides the contents in; any other name just resets the
        // position to the origin.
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
        switch (iButton.name)
        {
            case "ButtonYES":
                Close("Default");
                GUIManager.Close<Menu_StageConfirm>();
                // IsGameMode is not set here, so the shop keeps whatever value it was last given.
                GUIManager.Open<Menu_Shop>();
                break;
            case "ButtonNO":
            case "ButtonBack":
                Close("Default");
                // The confirmation closed by "yes" is reopened here instead, so backing out
                // returns to it.
                GUIManager.Open<Menu_StageConfirm>("None");
                break;

            default:
                break;
        }
    }
}
