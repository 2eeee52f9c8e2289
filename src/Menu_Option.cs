/*
 * Options screen. Each button toggles or steps a setting stored through PrefsAccessor, gives
 * immediate feedback where there is one (music, a sound effect, a vibration), then redraws every
 * element from the stored values. On the "Default" animation, the five option elements open and
 * close along with the header slide.
 */
using UnityEngine;

public class Menu_Option : EX2D_GUIController
{
    public GameObject HeaderGroup;
    public GameObject ContentsGroup;

    public exSpriteFont HeaderText;
    public exSpriteFont HandText;
    public exSpriteFont SensiText;

    public OptionElement ElemBGM;
    public OptionElement ElemSE;
    public OptionElement ElemVIBE;
    public OptionElement ElemHAND;
    public OptionElement ElemSENSI;

    public override void Open(string animationName)
	{
		base.Open(animationName);
	}

	public override void Close(string animationName)
	{
		base.Close(animationName);
	}

    protected override void AssignLocalizedStrings()
    {
        HeaderText.text = GameString.GetString("COMMON_OPTION");
        ElemBGM.Title.text = GameString.GetString("OPTION_BGM");
        ElemSE.Title.text = GameString.GetString("OPTION_SE");
        ElemVIBE.Title.text =GameString.GetString("OPTION_VIBE");
        ElemHAND.Title.text =GameString.GetString("OPTION_HAND");
        ElemSENSI.Title.text =GameString.GetString("OPTION_SENSI");
    }

	protected override void PlayOpenAnimation(string animationName)
	{
		base.PlayOpenAnimation(animationName);

		gameObject.transform.localPosition = Vector3.zero;

		if (animationName.Equals("Default"))
		{
            EX2D_GUITransition.HeaderSlideIn(HeaderGroup, gameObject);
            ElemBGM.Open(null);
            ElemSE.Open(null);
            ElemVIBE.Open(null);
            ElemHAND.Open(null);
            ElemSENSI.Open(null);
            // Icons are drawn from the stored prefs as the screen opens, so they match values
            // changed elsewhere.
            UpdateIcons();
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
            EX2D_GUITransition.HeaderSlideOut(HeaderGroup, gameObject);
            ElemBGM.Close(null);
            ElemSE.Close(null);
            ElemVIBE.Close(null);
            ElemHAND.Close(null);
            ElemSENSI.Close(null);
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
            case "ButtonBGM":
                // Toggles the setting, then rereads the stored value. Turning music on restarts
                // the Start BGM; turning it off stops it.
                PrefsAccessor.SetUseBGM(!PrefsAccessor.GetUseBGM());
                if (PrefsAccessor.GetUseBGM())
                {
                    SoundController.PlayBGM(SoundController.BGMClips.Start);
                }
                else
                {
                    SoundController.StopBGM();
                }
                break;

            case "ButtonSE":
                PrefsAccessor.SetUseSE(!PrefsAccessor.GetUseSE());
                if (PrefsAccessor.GetUseSE())
                {
                    // A sound effect plays only when effects were just switched on, as an audible
                    // check.
                    SoundController.PlaySE(SoundController.SEClips.hit_enemy);
                }
                break;

            case "ButtonVIBE":
                PrefsAccessor.SetUseVIBE(!PrefsAccessor.GetUseVIBE());
                if (PrefsAccessor.GetUseVIBE())
                {
                    // Likewise, the device vibrates only when vibration was just enabled.
                    Handheld.Vibrate();
                }
                break;

            case "ButtonHand":
                // Flipping handedness changes where the HUD places the selector and bomb button
                // the next time its InitUI runs.
                PrefsAccessor.SetUseRightHand(!PrefsAccessor.GetUseRightHand());
                break;
                
            case "ButtonEffect":
                PrefsAccessor.SetUseEffect(!PrefsAccessor.GetUseEffect());
                break;

            case "ButtonSensiUp":
                int curSensiU = PrefsAccessor.GetSensitivity();
                curSensiU++;
                // Sensitivity stays within 1 to 10. At 10, an increase gives 11, clamped back to
                // 10; at 1, a decrease gives 0, clamped to 1.
                curSensiU = Mathf.Clamp(curSensiU, 1, 10);
                PrefsAccessor.SetSensitivity(curSensiU);
                break;

            case "ButtonSensiDown":
                int curSensiD = PrefsAccessor.GetSensitivity();
                curSensiD--;
                curSensiD = Mathf.Clamp(curSensiD, 1, 10);
                PrefsAccessor.SetSensitivity(curSensiD);
                break;

            case "ButtonBack":
                Close("Default");
                // Menu_Other opens 0.8 seconds after the close starts.
                WaitGenerator.Wait(0.8f, () =>
                {
                    GUIManager.Open<Menu_Other>();
                });
                break;

            default:
                break;
        }

        // Runs after every button, including Back and unknown names, so the display always matches
        // the stored prefs.
        UpdateIcons();
    }

    private void UpdateIcons()
    {
        ElemBGM.SetState(PrefsAccessor.GetUseBGM());
        ElemSE.SetState(PrefsAccessor.GetUseSE());
        ElemVIBE.SetState(PrefsAccessor.GetUseVIBE());
        // The hand element is on for right-handed play, and HandText shows the matching localized
        // label.
        ElemHAND.SetState(PrefsAccessor.GetUseRightHand());
        HandText.text = GameString.GetString((PrefsAccessor.GetUseRightHand()) ? "HAND_RIGHT" : "HAND_LEFT");
       
        SensiText.text = "" + PrefsAccessor.GetSensitivity();
    }
}
