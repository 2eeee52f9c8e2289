/*
 * A menu with no strings or buttons of its own; its "Default" open and close have no transition
 * and report opened or closed at once.
 */
using UnityEngine;

public class Menu_Opening : EX2D_GUIController
{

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
		
	}

	protected override void PlayOpenAnimation(string animationName)
	{
		base.PlayOpenAnimation(animationName);

		gameObject.transform.localPosition = Vector3.zero;

		// Calls OnOpened directly, since no transition will call it for "Default".
		if (animationName.Equals("Default"))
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
		switch (iButton.name) {
		default:
			break;
		}
	}
}
