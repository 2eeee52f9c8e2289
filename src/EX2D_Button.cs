/*
 * Holds per-button settings that EX2D_GUIController reads during touch handling, and relays input
 * to the controller component found on CallBackClass. Start wraps that controller's
 * OnButtonTouched and OnButtonPressed in delegates. The controller then calls OnTouchBeganCallBack
 * and OnButtonPressedCallBack, which both return early while ButtonEnable is false.
 */
using System;
using UnityEngine;

public class EX2D_Button : MonoBehaviour
{
    
    public GameObject CallBackClass;
    private OnButtonPressedDelegate MethodDelegate;
    private OnButtonTouchedDelegate OnTouchedDelegate;
    public UnityEngine.Object PayloadObject;
    public string AliasName;
    public bool UseClickSound;
    /// <summary>
    /// NonSerialized, so the inspector cannot set it; it stays input_button unless code assigns it.
    /// </summary>
    [System.NonSerialized ]public SoundController.SEClips ClickSoundName = SoundController.SEClips.input_button;
    public bool ButtonEnable = true;
    public bool ScalingOnTouch = true;
    public int id;
    public bool ToggleEnable;
    /// <summary>
    /// Sprite names the controller swaps to (ToggleAlter) on touch and back to (ToggleOrigin) on
    /// release when ToggleEnable is set.
    /// </summary>
    public string ToggleOrigin = string.Empty;
    public string ToggleAlter = string.Empty;
    
    
    private void Start()
    {
        if(CallBackClass!=null)
        {
            MethodDelegate = new OnButtonPressedDelegate( CallBackClass.GetComponent<EX2D_GUIController>().OnButtonPressed);
            OnTouchedDelegate = new OnButtonTouchedDelegate(CallBackClass.GetComponent<EX2D_GUIController>().OnButtonTouched);    
        }
    }

    public void OnButtonPressedCallBack(){
        if(ButtonEnable==false)
            return;
        if(UseClickSound){
            SoundController.PlaySE(ClickSoundName);
        }
        if(MethodDelegate != null){
            MethodDelegate(this);
        }
    }
    public void OnTouchBeganCallBack(){
        if(ButtonEnable==false)
            return;
        if(OnTouchedDelegate != null){
            OnTouchedDelegate(this);
        }
    }
}
