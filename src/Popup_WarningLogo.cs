using UnityEngine;

/// <summary>
/// Boss warning that EnemyGenerator opens before a boss spawner; it opens at once with no tween
/// and closes itself after DisplayTime seconds of game time.
/// </summary>
public class Popup_WarningLogo : EX2D_GUIController
{
	public float DisplayTime = 2.5f;

	public override void Open(string animationName)
	{
		base.Open (animationName);
		AssignLocalizedStrings();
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
		OnOpened();
	}

	public override void OnOpened()
	{
		base.OnOpened();
		SoundController.PlaySE(SoundController.SEClips.warnning);
		WaitGenerator.Wait(DisplayTime, () => Close("Default"));
	}

	protected override void PlayCloseAnimation(string animationName)
	{
		base.PlayCloseAnimation(animationName);
		OnClosed();
	}

	public override void OnClosed()
	{
		base.OnClosed();
	}
	
	public override void OnButtonPressed(EX2D_Button iButton)
	{
		switch(iButton.name)
		{
		default:
			break;
		}
	}
}
