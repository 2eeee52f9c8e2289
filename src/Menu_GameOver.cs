/*
 * Shows the game-over popup. On open it hides the HUD and pauses the game. It also checks whether
 * any "Life" items remain, which decides whether the heal button heals or leads to the shop.
 * Retire plays the failure logo, then returns to stage select and stops the game.
 */
using UnityEngine;

public class Menu_GameOver : EX2D_GUIController
{
    public GameObject ContentsGroup;
    public exSpriteFont GameOverHeader;
    public exSpriteFont GameOverDesc;
    public exSpriteFont HealText;
    public exSpriteFont RetireText;
    public exSprite HealIcon;

    private bool isGutsEmpty;

    public override void Open(string animationName)
	{
        // Read once here, before anything else. UpdateStatus and the heal button both rely on it,
        // and it is not refreshed while the popup stays open.
        isGutsEmpty = EL_Singleton<ItemController>.GetInstance().GetItemCount("Life") <= 0;
        GUIManager.Close<Menu_GameFace>();
        EL_Singleton<GameManager>.GetInstance().GamePause();
		base.Open(animationName);
        UpdateStatus();
	}

	public override void Close(string animationName)
	{
		base.Close(animationName);
	}

    protected override void AssignLocalizedStrings()
	{
        GameOverHeader.text = GameString.GetString("GAME_GAMEOVER");
        RetireText.text = GameString.GetString("GAME_RETIRE");
	}

    private void UpdateStatus()
    {
        // Both texts switch between buying and healing wording on the same flag.
        GameOverDesc.text = GameString.GetString(isGutsEmpty ? "GAME_BUY_GUTS" : "GAME_HEAL_GUTS");
        HealText.text = GameString.GetString(isGutsEmpty ? "GAME_BUY" : "GAME_HEAL");
    }

	protected override void PlayOpenAnimation(string animationName)
	{
		base.PlayOpenAnimation(animationName);

		gameObject.transform.localPosition = Vector3.zero;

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
			    break;
		    case "ButtonRetire":
				SoundController.StopBGM();
				SoundController.PlaySE(SoundController.SEClips.Failure);
                RetireGame();
			    break;
		    case "ButtonHeal":
                // With no Life items, the player is sent to the shop in game mode. Otherwise the
                // HUD is reopened, one Life item is used and the game resumes.
                if (isGutsEmpty) {
                    Close("Default");
                    GUIManager.GetMenu<Menu_Shop>().IsGameMode = true;
                    GUIManager.Open<Menu_Shop>();
                } else {
				    Close("Default");
				    GUIManager.Open<Menu_GameFace>();
				    EL_Singleton<PlayerController>.GetInstance().UseItemLife();
                    EL_Singleton<GameManager>.GetInstance().GameResume();
                }
			    break;

		    default:
			    break;
		    }
	}

    private void RetireGame()
    {
        // Time.timeScale is set back to 1 before the failure logo plays; WaitForReturn runs as the
        // logo's callback.
        Time.timeScale = 1.0f;
        Close("Default");
        GUIManager.Close<Menu_GameFace>();
        EL_Singleton<LogoController>.GetInstance().PlayFailedLogo(WaitForReturn);
    }

    private void WaitForReturn()
    {
        Debug.Log("Retire");
        // After a further 0.5 seconds, the common menu and stage select open, the game contents
        // are deactivated and the game is stopped.
        WaitGenerator.Wait(0.5f, () =>
        {
            GUIManager.Open<Menu_Common>();
            GUIManager.Open<Menu_StageSelect>();
            EL_Singleton<GameManager>.GetInstance().GameContents.SetActive(false);
            EL_Singleton<GameManager>.GetInstance().GameStop();
        });
    }

}
