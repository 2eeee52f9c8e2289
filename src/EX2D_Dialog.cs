/*
 * A message box built on EX2D_GUIController. OpenDialog shows text with either an OK button or
 * Yes/No buttons. OnButtonPressed maps the pressed button to an EX2D_DialogButtonType, hands it to
 * CallBack, and closes without animation.
 */
using UnityEngine;

public class EX2D_Dialog : EX2D_GUIController 
{
    public EX2D_Button ButtonOK;
    public EX2D_Button ButtonYes;
    public EX2D_Button ButtonNo;
    public exSpriteFont Description;
    public EX2D_DialogCallback CallBack;
    
    public EX2D_Dialog OpenDialog(string animationName, string Message, EX2D_DialogType DialogType )
    {
        gameObject.transform.localPosition = Vector3.zero;
        ControllerEnabled = true;
        Open(animationName);
        Description.text = Message;
        // Other DialogType values leave the three buttons' active state as it was.
        if(DialogType == EX2D_DialogType.OK)
        {
             
            ButtonOK.gameObject.SetActiveRecursively(true);
            ButtonYes.gameObject.SetActiveRecursively(false);
            ButtonNo.gameObject.SetActiveRecursively(false);
        }
        else if(DialogType == EX2D_DialogType.YESNO)
        {
            
            ButtonOK.gameObject.SetActiveRecursively(false);
            ButtonYes.gameObject.SetActiveRecursively(true);
            ButtonNo.gameObject.SetActiveRecursively(true);
        }
        // Forces state Opened and input on even when Open started an animation, so the buttons
        // respond at once.
        base.OnOpened();
        return this;
    }
    
    public override void OnButtonPressed (EX2D_Button iButton)
    {
        Debug.Log(iButton);
        EX2D_DialogButtonType clicked = EX2D_DialogButtonType.NONE;
        if(iButton == ButtonOK)
        {
            clicked = EX2D_DialogButtonType.OK;
        }else if(iButton == ButtonYes)
        {
            clicked = EX2D_DialogButtonType.YES;
        }else if(iButton == ButtonNo)
        {
            clicked = EX2D_DialogButtonType.NO;
        }
        
        if(clicked != EX2D_DialogButtonType.NONE )
        {
            if( CallBack != null )
            {
                CallBack(clicked);
            }
        }
        // Runs for every button, including the hidden back-key button, which matches none of the
        // three, so Escape closes the dialog without calling CallBack.
        Close("None");
    }
    

}
