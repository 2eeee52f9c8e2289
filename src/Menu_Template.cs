/*
 * A starting point for a menu controller. It forwards open and close to the base class and moves
 * the menu to its parent's origin when opening. For the "Default" animation it calls OnOpened or
 * OnClosed at once rather than waiting for an animation to finish.
 */
using UnityEngine;
public class Menu_Template : EX2D_GUIController
{
		public override void Open (string animationName)
		{		
				base.Open (animationName);
		}

		public override void Close (string animationName)
		{		
				base.Close (animationName);
		}

		protected override void AssignLocalizedStrings ()
		{	
		}

		protected override void PlayOpenAnimation (string animationName)
		{
				base.PlayOpenAnimation (animationName);
				this.gameObject.transform.localPosition = Vector3.zero;

				if (animationName.Equals ("Default")) {
						OnOpened ();
				}
		}

		public override void OnOpened ()
		{
				base.OnOpened ();
		}

		protected override void PlayCloseAnimation (string animationName)
		{
				base.PlayCloseAnimation (animationName);
		
				if (animationName.Equals ("Default")) {
						OnClosed ();
				}
		}

		public override void OnClosed ()
		{
				base.OnClosed ();
		}
	
		public override void OnButtonPressed (EX2D_Button iButton)
		{
				switch (iButton.name) {
				}
		}
}
