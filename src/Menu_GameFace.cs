/*
 * Drives the in-game HUD. Each time it opens, it resets the life gauge, weapon selector, reticle,
 * enemy pointer, score and combo. It then sends button presses to pause, life recovery, weapon
 * switching and bomb use. Touch handling runs in three steps that share isTriggerTouched: a touch
 * that starts on the "Trigger"-tagged collider lets the trigger sprite follow the finger until
 * release snaps it back. Game code pushes state in through the public setters below. PrepareResult
 * ends the session by closing the HUD and opening the result menu once the finish logo has played.
 */
using UnityEngine;
using System.Linq;

public class Menu_GameFace : EX2D_GUIController
{
    public BorderGaugeController LifeGauge;
    public exSpriteFont BulletCount;
    public ReticleChanger Reticle;
    public exSprite Reload;
    public EX2D_Button Pause;
    public exSprite Trigger;
    public WeaponSelector Selector;
    public GameObject BombButton;
    public EnemyPointer Pointer;
    public exSpriteFont ScoreText;
    public exSprite DamageEffect;
    public ComboCounter Combo;
    public LogoController Logo;

    /// <summary>
    /// Local position the trigger sprite returns to when the drag that moved it ends.
    /// </summary>
    Vector3 TriggerDefaultPos = new Vector3(0f, -200f, 0f);
    private bool isTriggerTouched;

	/// <summary>
	/// The selector and the bomb button swap between these two local positions depending on
	/// handedness; only the sign of x differs.
	/// </summary>
	private Vector3 selectorR = new Vector3(165f, 230f, -10f);
	private Vector3 selectorL =new Vector3(-165f, 230f, -10f);

    /// <summary>
    /// Holds the target of the latest SetScore, not the value shown mid-tween, so the next tween
    /// starts from here.
    /// </summary>
    private int currentScore;

    public override void Open(string animationName)
    {
        base.Open(animationName);

        InitUI();
    }

    /// <summary>
    /// Runs from Open every time, so the HUD never carries over the last session's score, combo,
    /// damage flash or reload state. The score tween is stopped by name inside a try whose
    /// exceptions are ignored. The finally block then writes the zero score text whether or not the
    /// stop succeeded.
    /// </summary>
    public void InitUI()
    {
        LifeGauge.Init(100f,100f);
        Selector.Init();
        AdjustHandDominance();
        SetReticle(true, ReticleChanger.Mode.Single);
        SetReload(false);
        Pointer.Init();
        ResetScore();
        DamageEffect.enabled = false;
        Combo.Reset();
        
        try
        {
            iTween.StopByName("ScoreCountTween");
        }
        catch (System.Exception)
        {
        }
        finally
        {
            ScoreText.text = string.Format("{0:D8}", 0);
        }
    }

    public override void Close(string animationName)
    {
        base.Close(animationName);
    }

    protected override void AssignLocalizedStrings()
    {
	}

	/// <summary>
	/// For a right-handed player the selector goes to the left slot (x = -165) and the bomb button
	/// to the right (x = 165); for a left-handed player they swap, so the two never share a slot.
	/// </summary>
	private void AdjustHandDominance()
	{
        Selector.gameObject.transform.localPosition = (PrefsAccessor.GetUseRightHand()) ? selectorL : selectorR;
		BombButton.transform.localPosition = (!PrefsAccessor.GetUseRightHand()) ? selectorL : selectorR;
	}

    protected override void PlayOpenAnimation(string animationName)
    {
        base.PlayOpenAnimation(animationName);

        gameObject.transform.localPosition = Vector3.zero;

        // "Default" has no transition here, so OnOpened is called directly and the HUD counts as
        // opened at once.
        if (animationName.Equals("Default"))
        {
            OnOpened();
        }
    }

    public override void OnOpened()
    {
        base.OnOpened();
        
		// Refreshes the bomb count on the selector whenever the HUD finishes opening.
		Selector.UpdateBombCount();
    }

    protected override void PlayCloseAnimation(string animationName)
    {
        base.PlayCloseAnimation(animationName);

        // As with opening, "Default" calls OnClosed at once without a transition.
        if (animationName.Equals("Default"))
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
        Debug.Log("GameFace " + iButton.name);

        switch (iButton.name)
        {
            case "ButtonBack":
            case "ButtonPause":
                Debug.Log("Pause");
                // Pause is ignored while a Tutorial instance exists.
                if (Tutorial.GetInstance() == null)
                {
                    EL_Singleton<GameManager>.GetInstance().GamePause();
                    GUIManager.Open<Popup_GamePause>();
                }
                break;
            case "ButtonRecovery":
                // Pauses the game before opening the recovery popup, which is told it is in game
                // mode.
                EL_Singleton<GameManager>.GetInstance().GamePause();
                GUIManager.GetMenu<Popup_LifeRecovery>().SetGameMode(true);
                GUIManager.Open<Popup_LifeRecovery>();
                break;

            case "ButtonWeapon0":
            case "ButtonWeapon1":
            case "ButtonWeapon2":
                int id = iButton.id;

                // One per unlocked weapon (rocket, laser), so the result is 0 to 2; a button id above
                // it shows all icons instead of switching.
                int maxWeaponNum = ((EL_Singleton<PlayerSave>.GetInstance().IsWeaponUnlockRocket())?1:0) + ((EL_Singleton<PlayerSave>.GetInstance().IsWeaponUnlockLaser())?1:0);

                // For example, with only the rocket unlocked the limit is 1: buttons with id 0 or
                // 1 switch weapons, while a button with id 2 shows all icons.
                if (id <= maxWeaponNum)
                {
                    Selector.SwitchWeapon(id);
                }
                else
                {
                    Selector.ShowAllIcon();
                }
                break;

            case "ButtonWeapon6":
                // A bomb is used only when the item count is above zero, and the selector's count
                // is refreshed right after.
                if (EL_Singleton<ItemController>.GetInstance().GetItemCount("Bomb") > 0)
                {
                    EL_Singleton<PlayerController>.GetInstance().UseItemBomb();
                    Selector.UpdateBombCount();
                }

                return;

            case "ButtonReload":
                break;

            default:
                break;
        }
    }

    protected override bool OnTouchBegan()
    {
        Ray ray = GUICamera.ScreenPointToRay(mBeginInputPosition);
        RaycastHit hit;

        // Casts from where the touch began, up to 4000 units, on the GUI layers only. Only a hit
        // on a "Trigger"-tagged collider starts a trigger drag.
        if (Physics.Raycast(ray, out hit, 4000.0f, GUILayerMask.value))
        {
            if (hit.collider.gameObject.tag == "Trigger")
            {
                isTriggerTouched = true;
            }
        }

        // Buttons whose alias starts with "WP" switch to the "weaponpane2" sprite while held;
        // OnTouchEnded puts back "weaponpane1".
        if (mPressedButton != null && mPressedButton.AliasName.StartsWith("WP"))
        {
            exSprite sprite = mPressedButton.gameObject.GetComponent<exSprite>();
            int spriteID = sprite.atlas.GetIndexByName("weaponpane2");
            sprite.SetSprite(sprite.atlas, spriteID, false);
        }

        return true;
    }

    protected override bool OnTouchMoved()
    {
        if (isTriggerTouched)
        {
            // Uses the first touch when there is one, otherwise the mouse position, so the drag
            // also works with mouse input.
            Vector3 touchPos = Vector3.zero;

            if (Input.touchCount > 0)
            {
                touchPos = Input.GetTouch(0).position;
            }
            else
            {
                touchPos = Input.mousePosition;
            }

            Vector3 triggerPos = GUICamera.ScreenToWorldPoint(touchPos);
            // z is zeroed after conversion so the sprite stays on the z = 0 plane instead of
            // taking the z the conversion yields.
            triggerPos.z = 0;
            Trigger.transform.position = triggerPos;
        }

        return true;
    }

    protected override bool OnTouchEnded()
    {
        if (isTriggerTouched)
        {
            isTriggerTouched = false;
            // Releasing ends the drag and snaps the trigger back to TriggerDefaultPos.
            Trigger.transform.localPosition = TriggerDefaultPos;
        }

        if (mPressedButton != null && mPressedButton.AliasName.StartsWith("WP"))
        {
            exSprite sprite = mPressedButton.gameObject.GetComponent<exSprite>();
            int spriteID = sprite.atlas.GetIndexByName("weaponpane1");
            sprite.SetSprite(sprite.atlas, spriteID, false);
        }

        return true;
    }

    protected override void OnUpdateSub() {
        // Keeps the enemy pointer updated through the controller's update hook.
        Pointer.UpdatePointer();
    }

    public void ShowDamageEffect(float time) {
        DamageEffect.enabled = true;

        // The tween moves the effect to its own current local position, so nothing moves. It only
        // serves as a timer that calls OnFinishDamageEffect after time seconds to hide the effect
        // again.
        iTween.MoveTo(DamageEffect.gameObject, iTween.Hash(
           "position", DamageEffect.transform.localPosition,
           "time", time,
           "islocal", true,
           "oncompletetarget", this.gameObject,
           "oncomplete", "OnFinishDamageEffect"
       ));
    }

    private void OnFinishDamageEffect() {
        DamageEffect.enabled = false;
    }

    //
    //  インターフェース用
    //
    public void SetBulletCount(int count)
    {
        Selector.SetBulletCount(count);
    }

    public void InitLife(float curr, float max)
    {
        LifeGauge.Init(curr, max);
    }

    public void SetCurrentLife(float count)
    {
        // The flash plays for any count not above the gauge's current value, including an
        // unchanged value.
        if (LifeGauge.GetValue() >= count) {
            ShowDamageEffect(0.6f);
        }
        LifeGauge.SetValue(count, true);
    }

    public void SetMaxLife(float max)
    {
        // Sets only the maximum; the current value is left as the gauge holds it.
        LifeGauge.MaxValue = max;
    }

    public void SetReticle(bool isShow, ReticleChanger.Mode mode)
    {
        if (isShow)
        {
            Reticle.Show(mode);
        }
        else
        {
            Reticle.Hide();
        }
    }

    public void SetReload(bool isShow)
    {
        // Showing the reload sprite hides the reticle. Hiding it calls Restore instead of Show, so
        // no reticle mode needs to be passed here.
        Reload.enabled = isShow;

        if (isShow)
        {
            Reticle.Hide();
        }
        else
        {
            Reticle.Restore();
        }
    }

    public void ResetScore()
    {
        currentScore = 0;
        // D8 pads to eight digits, so 150 shows as 00000150.
        ScoreText.text = string.Format("{0:D8}", currentScore);
    }

    public void SetScore(int score)
    {
        // The tween is named "ScoreCountTween" so InitUI can stop it. It counts linearly from the
        // previous target to score over 0.3 seconds and calls OnScoreValueChanged with each value.
        iTween.ValueTo(gameObject, iTween.Hash(
            "name", "ScoreCountTween",
            "from", currentScore,
            "to", score,
            "time", 0.3f,
            "easetype", iTween.EaseType.linear,
            "onupdatetarget", gameObject,
            "onupdate", "OnScoreValueChanged"
        ));

        // Stored at once, not when the tween ends, so a SetScore arriving mid-count starts from
        // this target rather than from the number on screen.
        currentScore = score;
    }

    private void OnScoreValueChanged(float val)
    {
        // The tween passes floats, so each one is rounded before formatting; 74.6 becomes 75 and
        // shows as 00000075.
        ScoreText.text = string.Format("{0:D8}", Mathf.RoundToInt(val));
    }

    public void SetComboCount(int count)
    {
        // Counts of 0 and 1 are ignored, so the combo counter appears only from a count of 2.
        if (count < 2)
        {
            return;
        }

        if (!Combo.IsOpened)
        {
            Combo.Show();
        }

        Combo.SetValue(count);
    }

    public void HideComboCount()
    {
        // Hides only when open, so repeated calls do nothing extra.
        if (Combo.IsOpened)
        {
            Combo.Hide();
        }
    }

    public void SetPauseButton(bool isShow)
    {
        // The pause button, weapon selector and bomb button are shown or hidden together.
        Pause.gameObject.SetActive(isShow);
        Selector.gameObject.SetActive(isShow);
        BombButton.gameObject.SetActive(isShow);
    }

    public void PrepareResult()
    {
        // The HUD closes and the result menu opens only in the callback, after the finish logo has
        // played.
        EL_Singleton<LogoController>.GetInstance().PlayFinishLogo(() =>
        {
            Close("Default");
            GUIManager.Open<Menu_Result>();
        });
    }
}
