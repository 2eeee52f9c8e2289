using UnityEngine;

/// <summary>
/// Boss warning that EnemyGenerator opens before a boss spawner; it opens at once with no tween
/// and closes itself after DisplayTime seconds of game time.
/// </summary>
public class Popup_WarningLogo : EX2D_GUIController
{
	public float DisplayTime = 2.5f;

	protected override void PlayOpenAnimation(string animationName)
	{
		base.PlayOpenAnimation(animationName);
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
}
