/*
 * Base for 2D screens. While ControllerEnabled, Update reads the first touch or, with no touches,
 * the left mouse button, and raycasts through GUICamera on GUILayerMask. A press and release on
 * the same EX2D_Button become that button's callbacks, which loop back into OnButtonTouched and
 * OnButtonPressed. Open and Close move currentState through Opening/Opened or Closing/Closed: at
 * once for the name "None", otherwise via the PlayOpen/PlayCloseAnimation hooks. Escape is routed
 * through a hidden child button, so back is handled like any press.
 */
using UnityEngine;

public class EX2D_GUIController : MonoBehaviour 
{
    /// <summary>
    /// GUIの状態を列挙する
    /// </summary>
    public enum State
    {
        Idle,
        Opening,
        Opened,
        Closing,
        Closed
    }
    public enum Type
    {
        Menu,
        Popup,
        Common,
    }
    public Type type; 
    /// <summary>
    /// GUI描画に使用するカメラ
    /// </summary>
    public Camera GUICamera;
    /// <summary>
    /// GUIのレイヤーマスク
    /// </summary>
    public LayerMask GUILayerMask;
    /// <summary>
    /// GUIの状態
    /// </summary>
    public State currentState = State.Closed;
    /// <summary>
    /// コントローラが有効かどうか
    /// </summary>
    public bool ControllerEnabled;
    public bool BackKeyEnabled;
    
    /// <summary>
    /// Hidden child button named ButtonBack, passed to OnButtonPressed when OnEscape accepts the
    /// key.
    /// </summary>
    private GameObject dummyBackKeyButton;
    
    /// <summary>
    /// 現在の状態を返す
    /// </summary>
    /// <returns>状態</returns>
    public EX2D_GUIController.State GetState()
    {
        return currentState;
    }

    protected bool IsMoving(){
        return ( (currentState == State.Opening)||(currentState == State.Closing) );
    }
    
	void Start () 
    {
        // No collider is added, so raycasts never hit it. CallBackClass is set right after
        // AddComponent, before that button's own Start runs, so that Start wires its delegates to
        // this controller.
        dummyBackKeyButton = new GameObject("ButtonBack");
        EX2D_Button btn = dummyBackKeyButton.AddComponent<EX2D_Button>();
        btn.CallBackClass = this.gameObject;
        dummyBackKeyButton.transform.parent = this.gameObject.transform;      
	}

    private void Update()
    {
        // While disabled, no touch, mouse or Escape input is read and OnUpdateSub is skipped.
        if(ControllerEnabled==false)
            return;
        CheckTouch();
        OnUpdateSub();
    }
    
    protected Object payloadObject;
    /// <summary>
    /// Applied component-wise on touch: a button at scale (1, 1, 1) grows to (1.05, 1.05, 1).
    /// </summary>
    private static Vector3 mPressedScale = new Vector3(1.05f,1.05f,1.0f);
	protected Vector3 mBeginInputPosition, mPrevInputPosition;
    protected Vector3 mDeltaPosition;
	protected string mBeginInputButton;
    protected EX2D_Button mPressedButton;
	
	protected void CheckTouch()
	{
		Vector3 mLocalPosition;
		TouchPhase phase = TouchPhase.Stationary;
		//////////////////////////////////////////////////////////////////////////
		// check android/iOS touch
		//////////////////////////////////////////////////////////////////////////
		if( Input.touchCount > 0 )
		{
			mLocalPosition = Input.GetTouch(0).position;
			phase = Input.GetTouch(0).phase;
            mDeltaPosition = Input.GetTouch(0).deltaPosition;
		}
		//////////////////////////////////////////////////////////////////////////
		// check mouse event (for PC version)
		//////////////////////////////////////////////////////////////////////////
		else
		{
			// These checks run in order and later ones overwrite phase, so in a frame that has
			// both a press and a release, Ended wins.
			if( Input.GetMouseButtonDown(0) )
			{
				phase = TouchPhase.Began;
				// Recording the position here keeps the Moved test below false on the press frame.
				mPrevInputPosition = Input.mousePosition;
			}
			// Compares against the last recorded position, which is updated only in the Moved
			// case, so any change since then reports Moved.
			if( mPrevInputPosition != Input.mousePosition )
			{
				phase = TouchPhase.Moved;
                mDeltaPosition = Input.mousePosition - mPrevInputPosition;
			}
			if( Input.GetMouseButtonUp(0) )
			{
				phase = TouchPhase.Ended;
			}
			mLocalPosition = Input.mousePosition;
		}
		//////////////////////////////////////////////////////////////////////////
        switch( phase )
		{
		case TouchPhase.Began:
			mBeginInputPosition = mLocalPosition;
			mBeginInputButton = string.Empty;
			//////////////////////////////////////////////////////////////////////
			// セルをタッチしていたら押されたボタンを選択
			//////////////////////////////////////////////////////////////////////
			
			Ray r = GUICamera.ScreenPointToRay(mLocalPosition);
			
			RaycastHit hit ;
			// Only colliders on GUILayerMask within 4000 units count; the first hit is the pressed
			// target.
			if( Physics.Raycast( r, out hit,4000,GUILayerMask.value)  ) {
				// check button
				EX2D_Button bt=  hit.collider.gameObject.GetComponent<EX2D_Button>();
                if(bt != null)
				{
					// Ended compares this name, not the reference, so two buttons with the same
					// name count as the same press.
					mBeginInputButton= bt.name;
                    mPressedButton = bt;
                    //押されたときのスケールの変化
                    if(bt.ScalingOnTouch){
                        Vector3 originScale = mPressedButton.gameObject.transform.localScale;
                        mPressedButton.gameObject.transform.localScale= new Vector3(originScale.x*mPressedScale.x,originScale.y*mPressedScale.y,originScale.z*mPressedScale.z);
                    }
                    // Swaps to the ToggleAlter sprite, looked up by name in the sprite's own
                    // atlas; an empty ToggleAlter skips the swap.
                    if(bt.ToggleEnable==true && bt.ToggleAlter != string.Empty){
                        exSprite sp = bt.gameObject.GetComponent<exSprite>();
                        if(sp != null){
                            sp.SetSprite( sp.atlas ,sp.atlas.GetIndexByName(bt.ToggleAlter),false); 
                        }
                    }
                    // Fires the touch-began callback only for buttons whose CallBackClass has this
                    // object's name.
                    if(mPressedButton.CallBackClass.name == this.gameObject.name){
                        mPressedButton.OnTouchBeganCallBack();
                    }
				}
			}
            // Runs for every Began, whether or not a button was hit; its return value is not used.
            OnTouchBegan();
			break;
		case TouchPhase.Moved:
            mPrevInputPosition = mLocalPosition;
		    OnTouchMoved();
			break;
		case TouchPhase.Ended:
            // A subclass returning false here suppresses the press, but the scale and sprite reset
            // below still happen.
            bool callsub = OnTouchEnded();
			//////////////////////////////////////////////////////////////////////
			// セルを叩いてかつ、最初に押されたボタンと同じボタンを押している
            //  スケールを戻す
			//////////////////////////////////////////////////////////////////////
            if(callsub == true){
                Ray end_r = GUICamera.ScreenPointToRay(mLocalPosition);
                RaycastHit end_hit ;
                if( Physics.Raycast( end_r, out end_hit,4000,GUILayerMask.value)  ) {
                    // check button
                    EX2D_Button bt=  end_hit.collider.gameObject.GetComponent<EX2D_Button>();
                    // All five must hold: a button is hit, its name equals the one pressed at
                    // Began, no open or close is in progress, the component is enabled, and it
                    // targets this controller. Releasing over a different button presses nothing.
                    if(	bt != null			&&
                        bt.name==mBeginInputButton &&   //最初に押したボタンと同じ
                        IsMoving()==false           &&  //動いているときは操作させない
                        bt.enabled==true            &&  //押すことが許可されているボタンか
                        bt.CallBackClass.name == this.gameObject.name ) //このクラス宛のメッセージの場合
					{
						bt.OnButtonPressedCallBack();
                    }
                }
            }
             //前回押していたボタンがあったら、そのボタンのスケールを戻す
            if(mPressedButton){
                // Scale is reset to exactly (1, 1, 1), not to the scale before the press, even
                // when the release is off the button.
                mPressedButton.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
                if(mPressedButton.ToggleEnable==true){
                    exSprite sp = mPressedButton.gameObject.GetComponent<exSprite>();
                    if(sp != null){
                        //ToggleOriginを保存しておいて、それに戻す
                         sp.SetSprite( sp.atlas ,sp.atlas.GetIndexByName(mPressedButton.ToggleOrigin),false); 
                    }
                }
            }
            mPressedButton = null;
			break;
		case TouchPhase.Canceled:
			break;
		}
        //////////////////////////////////////////////////////////////////////
        // User pressed the escape key
        //////////////////////////////////////////////////////////////////////  
        if(Property.LanguageIndex!=2) //アラビアの場合は毎回引っ掛かるので
        if(Input.GetKeyDown(KeyCode.Escape))
            OnEscape();
        
    }

    /// <summary>
    /// Activates the hierarchy and refreshes localized text before either branch. "None" opens at
    /// once at the local origin; any other name goes to PlayOpenAnimation.
    /// </summary>
    public virtual void Open(string animationName)
    {
        gameObject.SetActiveRecursively(true);
        AssignLocalizedStrings();
        if(animationName.Equals("None"))
        {
            gameObject.transform.localPosition = Vector3.zero;
            currentState = State.Opened;
            ControllerEnabled = true;
            OnOpened();
        }else{
            PlayOpenAnimation(animationName);
        }
    }
    /// <summary>
    /// Stores an object that Close destroys, tying its lifetime to this screen being open.
    /// </summary>
    public virtual void Open(string animationName, Object payload)
    {
        payloadObject = payload;
        Open(animationName);
    }

    /// <summary>
    /// Destroys any payload first. "None" finishes closing at once and deactivates the object;
    /// otherwise input is cut immediately and PlayCloseAnimation takes over.
    /// </summary>
    public virtual void Close(string animationName)
    {
        if(payloadObject!=null)
        {
            Object.Destroy(payloadObject);
            payloadObject = null;
        }
        if(animationName.Equals("None"))
        {
            currentState = State.Closed;
            ControllerEnabled = false;
            OnClosed();
            gameObject.SetActiveRecursively(false);
        }else{
            ControllerEnabled = false;
            PlayCloseAnimation(animationName);
        }
    }
    
    protected virtual void AssignLocalizedStrings()
    {   
    }
    
    /// <summary>
    /// The base version only marks Opening and nothing in this class later calls OnOpened, so
    /// without an override that ends in OnOpened the state stays Opening and IsMoving keeps
    /// blocking presses.
    /// </summary>
    protected virtual void PlayOpenAnimation(string animationName)
    {
        currentState = State.Opening;
    }
    protected virtual void PlayCloseAnimation(string animationName)
    {
        currentState = State.Closing;
    }
    
    /// <summary>
    /// Its name matches the message EX2D_GUITransition sends when a tween completes; it re-enables
    /// input and snaps to the local origin.
    /// </summary>
    public virtual void OnOpened()
    {
        currentState = State.Opened;
        gameObject.transform.localPosition = Vector3.zero;
        ControllerEnabled = true;
    }
    /// <summary>
    /// Deactivating the object stops Update, so no input is read until Open reactivates it.
    /// </summary>
    public virtual void OnClosed()
    {
        currentState = State.Closed;
        ControllerEnabled = false;
        gameObject.SetActiveRecursively(false);
    }
    public virtual void OnButtonTouched(EX2D_Button iButton)
    {
    }
    public virtual void OnButtonPressed(EX2D_Button iButton)
    {
    }
    
    protected virtual void OnUpdateSub(){
    }
    
    /// <summary>
    /// CheckTouch ignores the results of OnTouchBegan and OnTouchMoved; only the result of
    /// OnTouchEnded is used.
    /// </summary>
    protected virtual bool OnTouchBegan(){
        return true;
    }
    
    protected virtual bool OnTouchMoved(){
        return true;
    } 
    
    protected virtual bool OnTouchEnded(){
        return true;
    }
    
    /// <summary>
    /// Ignored unless input is on, back is allowed and the screen is fully Opened. CheckTouch calls
    /// this on Escape key-down except when Property.LanguageIndex is 2.
    /// </summary>
    public virtual void OnEscape(){
        if(ControllerEnabled && BackKeyEnabled && IsMoving()==false && currentState == State.Opened)
            OnButtonPressed( dummyBackKeyButton.GetComponent<EX2D_Button>());
    }    
}
