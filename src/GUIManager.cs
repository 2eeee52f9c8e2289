/*
 * Keeps a registry of GUI controllers keyed by name, filled from MenuList at initialization and
 * from prefabs loaded through RegisterUIResource. Static calls look up a controller by name or by
 * exact runtime type, then open or close it. Every static call goes through the singleton
 * instance, so Initialize must have run first. One static name, currentOpened, tracks the menu
 * considered open: Open and Close by name or type update it, SwitchMenu closes it before opening
 * another, and the popup variants leave it alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIManager : EL_Singleton<GUIManager>
{
		public Camera GUICamera = null;
		public GameObject[] MenuList = null;
		public GameObject Debugger = null;
		public Transform TutorialParent = null;
		/// <summary>
		/// An empty string means no tracked menu. It starts null until Initialize sets it, and
		/// SwitchMenu calls Equals on it.
		/// </summary>
		private static string currentOpened = null;

		Dictionary<string, EX2D_GUIController> mMenuDict;
		EX2D_GUIController mDebugger;
		public static bool isPause;
		/// <summary>
		/// Registers each non-null menu under its GameObject name and disables its controller;
		/// entries with an empty name or no EX2D_GUIController are skipped. Dictionary.Add throws
		/// if two objects share a name.
		/// </summary>
		protected override void Initialize ()
		{
				this.mMenuDict = new Dictionary<string, EX2D_GUIController> ();
				for (int iIndex = 0; iIndex < MenuList.Length; iIndex++) {
						if (MenuList [iIndex] != null) {
                                    string lMenuName = MenuList[iIndex].name;
						        	EX2D_GUIController lController = MenuList[iIndex].GetComponent<EX2D_GUIController>();

						        	if (lMenuName != string.Empty && lController != null) {
						        			mMenuDict.Add (lMenuName, lController);
						        			lController.ControllerEnabled = false;
						        	}
						}
				}
				if (Debugger != null) {
						mDebugger = Debugger.GetComponent<EX2D_GUIController> ();
				}
				currentOpened = string.Empty;
		}

		void Start ()
		{
				// Every registered menu starts hidden, including its children, until it is opened.
				foreach (EX2D_GUIController lController in mMenuDict.Values) {
						lController.gameObject.SetActiveRecursively (false);
				}
		}

		void Update ()
		{
				if (Property.LanguageIndex == 2 && Input.GetKeyDown (KeyCode.Escape)) {
						Native.applicationQuit ();
				}
		}

		/**
	 * Generic & Public *
	 */
	
		public static void Open (string name, string animationName)
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();
				// Unknown names are logged and ignored.
				if (!lManager.mMenuDict.ContainsKey (name)) {
						Debug.Log ("[Menu]  " + name + " is not found");
						return;
				}

                // Only Menu-type controllers become currentOpened, so opening any other type by
                // name leaves the tracked menu unchanged.
                if (lManager.mMenuDict[name].type == EX2D_GUIController.Type.Menu)
                {
                    currentOpened = name;
                }
			lManager.mMenuDict[name].Open (animationName);
		}

		public static void Open<T> ()
		{
				GUIManager.Open<T> ("Default");
		}
	
		/// <summary>
		/// Matches GetType exactly, so a subclass of T is not found. The first match in dictionary
		/// order is opened and recorded as currentOpened, whatever its controller type; if nothing
		/// matches, nothing happens.
		/// </summary>
		public static void Open<T> (string animationName)
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();

				string lName = string.Empty;
				foreach (KeyValuePair<string, EX2D_GUIController> lPair in lManager.mMenuDict) {
						if (lPair.Value.GetType () == (typeof(T))) {
								lName = lPair.Value.gameObject.name;
						currentOpened = lName;
								lPair.Value.Open (animationName);
								break;
						}
				}
		}
	
		public static void OpenPopup<T> ()
		{
				GUIManager.OpenPopup<T> ("Default");
		}
	
		/// <summary>
		/// Uses the same lookup as Open&lt;T&gt; but leaves currentOpened untouched, so a later
		/// SwitchMenu will not close the popup.
		/// </summary>
		public static void OpenPopup<T> (string animationName)
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();
				string lName = string.Empty;
				foreach (KeyValuePair<string, EX2D_GUIController> lPair in lManager.mMenuDict) {
						if (lPair.Value.GetType () == (typeof(T))) {
								lName = lPair.Value.gameObject.name;
								lPair.Value.Open (animationName);
								break;
						}
				}
		}
	
		public static void Close (string name, string animationName)
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();
                if (!lManager.mMenuDict.ContainsKey(name))
                {
						return;
				}
		// Clears the tracked menu even when the controller being closed is a different one.
		currentOpened = string.Empty;
		            lManager.mMenuDict[name].Close (animationName);
		}

		public static void Close<T> ()
		{
				Close<T> ("Default");
		}
	
		public static void Close<T> (string animationName)
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();
				string lName = string.Empty;
				foreach (KeyValuePair<string, EX2D_GUIController> lPair in lManager.mMenuDict) {
						if (lPair.Value.GetType () == (typeof(T))) {
				currentOpened = string.Empty;
								lPair.Value.Close (animationName);
								break;
						}
				}
		}

		public static void ClosePopup<T> ()
		{
				ClosePopup<T> ("Default");
		}
	
		public static void ClosePopup<T> (string animationName)
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();
				string lName = string.Empty;
				foreach (KeyValuePair<string, EX2D_GUIController> lPair in lManager.mMenuDict) {
						if (lPair.Value.GetType () == (typeof(T))) {
								lPair.Value.Close (animationName);
								break;
						}
				}
		}

		/// <summary>
		/// Does nothing for an unknown name or the menu already tracked. Otherwise it closes the
		/// tracked menu with the Default animation, then opens the new one.
		/// </summary>
		public static void SwitchMenu (string toName, string animationName)
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();
                if (!lManager.mMenuDict.ContainsKey(toName))
                {
						return;
				}
		if(currentOpened.Equals(toName)) return;
		if(currentOpened != string.Empty) Close(currentOpened, "Default");
		Open(toName, animationName);
	}

	public static void SwitchMenu<T>(string animationName, float waitTime)
	{
		GUIManager lManager = EL_Singleton<GUIManager>.GetInstance();
		// Compares the tracked object name with the type's full name, so this returns early only
		// when the menu object is named like its type.
		if(currentOpened == typeof(T).ToString()) return;
		
		if(currentOpened != string.Empty) Close(currentOpened, "Default");
		// The close happens now, while the open is deferred by waitTime through WaitGenerator.
		WaitGenerator.Wait(waitTime, ()=>{Open<T>(animationName);});
	}

		public static EX2D_GUIController GetMenu (string menuName)
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();
                if (!lManager.mMenuDict.ContainsKey(menuName))
                {
						return null;
				}
				return lManager.mMenuDict [menuName];
		}

		/// <summary>
		/// Exact runtime type match; returns null when no controller matches.
		/// </summary>
		public static T GetMenu<T> () where T : EX2D_GUIController
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();
				string lName = string.Empty;
				foreach (KeyValuePair<string, EX2D_GUIController> lPair in lManager.mMenuDict) {
						if (lPair.Value.GetType () == (typeof(T))) {
								return lPair.Value as T;
						}
				}
				return default(T);
		}

		/// <summary>
		/// Loads a prefab from Resources, parents it under the manager at zero local position and
		/// rotation on the GUI layer, and strips "(Clone)" from its name. It then hides the prefab
		/// and registers its controller under the given key rather than the object name. Names
		/// already registered are skipped. A prefab without EX2D_GUIController stays in the scene
		/// unregistered, and failures such as a missing path are caught and logged.
		/// </summary>
		public static void RegisterUIResource (string name, string path)
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();
				if( !lManager.mMenuDict.ContainsKey(name) ){
						try {
								GameObject lRoot = Instantiate (Resources.Load (path)) as GameObject;
								lRoot.transform.parent = lManager.gameObject.transform;
								lRoot.transform.localPosition = Vector3.zero;
								lRoot.transform.localRotation = Quaternion.identity;
                                lRoot.layer = LayerMask.NameToLayer("GUI");
								lRoot.name = lRoot.name.Replace ("(Clone)", string.Empty);
								lRoot.SetActiveRecursively (false);
								EX2D_GUIController lController = lRoot.GetComponent<EX2D_GUIController> ();
								if( lController != null ){
										lController.GUICamera = lManager.GUICamera;
										lController.ControllerEnabled = false;
										lManager.mMenuDict.Add (name, lController);
								}
						} catch (System.Exception e) {
								Debug.Log ("UI Load Failed : " + e.Message);
						}
				}
		}
	
		/// <summary>
		/// Destroys the controller's whole GameObject and removes the key; unknown names are
		/// ignored.
		/// </summary>
		public static void UnRegisterUIResource (string name)
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();
				if( lManager.mMenuDict.ContainsKey(name) ){
						EX2D_GUIController lController = lManager.mMenuDict[name];
						Destroy (lController.gameObject);
						lController = null;
						lManager.mMenuDict.Remove (name);
				}
		}

		/// <summary>
		/// Opens only from the Closed state, and requires Debugger to have been assigned with a
		/// controller.
		/// </summary>
		public static void OpenDebugger ()
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();
				if (lManager.mDebugger.GetState () == EX2D_GUIController.State.Closed)
						lManager.mDebugger.Open ("Default");
		}
	
		public static void CloseDebugger ()
		{
				GUIManager lManager = EL_Singleton<GUIManager>.GetInstance ();
				if (lManager.mDebugger.GetState () == EX2D_GUIController.State.Opened)
						lManager.mDebugger.Close ("Default");
		}
}
