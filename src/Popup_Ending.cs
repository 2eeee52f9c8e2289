/*
 * Ending popup that also announces weapon unlocks. SetWeaponUnlock marks a weapon as pending in
 * static state. Each OK or Back press with a pending unlock slides the unlock panel in from HIDE_X
 * to x = 0 and marks that weapon as shown. When nothing is pending and no slide is running, a
 * press closes the popup, parks the panel and returns to stage select.
 */
using System;
using UnityEngine;

/// <summary>
/// Each weapon goes NONE, then UNLOCKED when earned, then SHOWED after its panel; only UNLOCKED
/// makes a press show the panel.
/// </summary>
public enum UnlockSequence
{
	NONE = 0,
	UNLOCKED = 1,
	SHOWED = 2
}

public class Popup_Ending : EX2D_GUIController
{
	private const float HIDE_X = -600f;

	public GameObject WeaponUnlockPopup;
	public exSpriteFont WeaponUnlockText;
	public exSpriteFont TextNext;

	/// <summary>
	/// Static, so the state outlasts the popup instance. LazerUnlock starts at NONE as the enum's
	/// default value.
	/// </summary>
	private static UnlockSequence LocketLaunchUnlock = UnlockSequence.NONE;
	private static UnlockSequence LazerUnlock;
	
	private bool animationMove = false;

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
		TextNext.text = GameString.GetString("COMMON_NEXT");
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
	
	public void SetWeaponUnlock(Weapons weapon)
	{
		Debug.Log("Weapon UnLocked " + weapon.ToString());
		// Weapons other than these two are only logged.
		if(weapon == Weapons.LUNCHER_KILL)
		{
			LocketLaunchUnlock = UnlockSequence.UNLOCKED;
		}
		else if(weapon == Weapons.LAZER_KILL)
		{
			LazerUnlock = UnlockSequence.UNLOCKED;
		}
	}
	
	private void ShowWeaponUnlockPopup()
	{
		string weaponName;
		
		// The rocket launcher goes first. Example: with both pending, the first press shows the
		// rocket launcher and the second shows the laser rifle.
		if(LocketLaunchUnlock == UnlockSequence.UNLOCKED) 
		{
			weaponName = GameString.GetString("UNLOCK_ROCKETLAUNCHER");
			LocketLaunchUnlock = UnlockSequence.SHOWED;
		}
		else 
		{
			weaponName = GameString.GetString("UNLOCK_LASERRIFLE");
			LazerUnlock = UnlockSequence.SHOWED;
		}
		
		WeaponUnlockText.text = weaponName;
		
		Vector3 pos = WeaponUnlockPopup.transform.position;
		// The panel jumps to HIDE_X, keeping y and z, so the 0.5 s slide always starts from the
		// same place.
		WeaponUnlockPopup.transform.position = new Vector3(HIDE_X, pos.y, pos.z);
		
		// Stops the popup from closing until MoveComplete runs at the end of the slide.
		animationMove = true;
		MoveOneContent(WeaponUnlockPopup, new Vector3(0, pos.y, pos.z),
		               0.5f, "MoveComplete");
	}
	
	private void HideWeaponUnlockPopup()
	{
		Vector3 pos = WeaponUnlockPopup.transform.position;
		WeaponUnlockPopup.transform.position = new Vector3(HIDE_X, pos.y, pos.z);
	}
	
	private void MoveComplete()
	{
		animationMove = false;
	}
	
	/// <summary>
	/// iTween calls callBackFunc by name on this gameObject when the move ends.
	/// </summary>
	private void MoveOneContent(GameObject target, Vector3 moveTo, float time, string callBackFunc)
	{
		iTween.MoveTo
		(
			target,
			iTween.Hash(
				"position", moveTo,
				"time", time,
				"loopType", iTween.LoopType.none,
				"easetype", iTween.EaseType.easeOutExpo,
			    "oncompletetarget", gameObject,
			    "oncomplete", callBackFunc
			)
		);
	}
	
	public override void OnButtonPressed(EX2D_Button iButton)
	{
		switch(iButton.name)
		{
		case "ButtonBack":
		case "ButtonOK":
			// Pending unlocks are checked before animationMove, so a press during a slide can
			// start the next unlock's slide.
			if(LocketLaunchUnlock == UnlockSequence.UNLOCKED || LazerUnlock == UnlockSequence.UNLOCKED)
			{
					ShowWeaponUnlockPopup();
			}
			else
			{
				if(!animationMove)
				{
					Close("Default");
					HideWeaponUnlockPopup();
					GUIManager.Open<Menu_Common>();
					GUIManager.Open<Menu_StageSelect>();
				}
			}
			break;
		default:
			break;
		}
	}
}
