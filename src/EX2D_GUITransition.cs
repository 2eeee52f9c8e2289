/*
 * Static iTween presets that slide GUI objects in and out; ExecAnimation picks one by method name
 * at run time through reflection. "In" presets place the object off its resting spot and move it
 * there, and "Out" presets move it away by the same distance. Most presets tell iTween to send the
 * message named by OnOpened or OnClosed on completion, to aObject or to cbObject when one is
 * given. Those names match EX2D_GUIController's OnOpened and OnClosed, which is how a tween
 * finishes a screen's open or close.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Reflection;

public static class EX2D_GUITransition {
    /// <summary>
    /// Shared by the eight directional presets only; the header and contents presets always use
    /// easeOutExpo.
    /// </summary>
    public static iTween.EaseType EaseType = iTween.EaseType.easeInOutQuad;
    /// <summary>
    /// Message names passed to SendMessage and iTween's oncomplete; they must stay equal to the
    /// receivers' method names.
    /// </summary>
    public static string OnOpened = "OnOpened";
    public static string OnClosed = "OnClosed";

    /// <summary>
    /// GetMethod finds a public method by exact name and Invoke passes aObject as the only
    /// argument, so iAnimation must name a preset with one GameObject parameter. An unknown name
    /// (null MethodInfo) or an overloaded name such as HeaderSlideIn (AmbiguousMatchException) ends
    /// in an exception that is logged and swallowed.
    /// </summary>
    public static void ExecAnimation(GameObject aObject,string iAnimation) {
        try {
            MethodInfo m = typeof(EX2D_GUITransition).GetMethod(iAnimation);
            m.Invoke(null,new object[]{aObject});
	
        }
        catch (Exception e) {
            Debug.Log(e);
        }
    }
    
    public static void DefaultClose(GameObject aObject) {
        // Sends the close message at once with no movement; SendMessage reaches every component on
        // aObject that defines it.
        aObject.SendMessage(OnClosed);
    }
    
    public static void DefaultOpen(GameObject aObject) {
        aObject.SendMessage(OnOpened);
    }
    
    public static void LeftIn(GameObject aObject) {
        // Example: starts at x = 1000 and moves by -1000 over 0.5 s, ending at x = 0;
        // localPosition is replaced, so y and z become 0 too.
        aObject.transform.localPosition = Vector3.right * 1000;
        Hashtable hash = iTween.Hash(
                "amount",Vector3.right * -1000
                ,"time",0.5f
                ,"easetype",EaseType
                ,"oncomplete",OnOpened
                );
        iTween.MoveBy(aObject, hash);
    }
    
    public static void LeftOut(GameObject aObject) {
        // Moves relative to the current spot; from x = 0 it ends at x = -1000, opposite LeftIn's
        // start.
        Hashtable hash = iTween.Hash(
                "amount",Vector3.right * -1000
                ,"time",0.5f
                ,"easetype",EaseType
                ,"oncomplete",OnClosed
                );
        iTween.MoveBy(aObject, hash);
    }

    public static void RightIn(GameObject aObject) {
        // Vector3.left * 1000 is x = -1000, and the amount Vector3.left * -1000 is +1000, so the
        // object ends at x = 0.
        aObject.transform.localPosition = Vector3.left * 1000;
        Hashtable hash = iTween.Hash(
                "amount",Vector3.left * -1000
                ,"time",0.5f
                ,"easetype",EaseType
                ,"oncomplete",OnOpened
                );
        iTween.MoveBy(aObject, hash);
    }
    
    public static void RightOut(GameObject aObject) {
        // Moves +1000 in x, for example from 0 to 1000.
        Hashtable hash = iTween.Hash(
                "amount",Vector3.left * -1000
                ,"time",0.5f
                ,"easetype",EaseType
                ,"oncomplete",OnClosed
                );
        iTween.MoveBy(aObject, hash);
    }

    public static void UpIn(GameObject aObject) {
        // Starts at y = -1000 and rises by 1000 to y = 0.
        aObject.transform.localPosition = Vector3.down * 1000;
        Hashtable hash = iTween.Hash(
                "amount",Vector3.down * -1000
                ,"time",0.5f
                ,"easetype",EaseType
                ,"oncomplete",OnOpened
                );
        iTween.MoveBy(aObject, hash);
    }
    
    public static void UpOut(GameObject aObject) {
        // Rises another 1000, for example from y = 0 to 1000.
        Hashtable hash = iTween.Hash(
                "amount",Vector3.down * -1000
                ,"time",0.5f
                ,"easetype",EaseType
                ,"oncomplete",OnClosed
                );
        iTween.MoveBy(aObject, hash);
    }

    public static void DownIn(GameObject aObject) {
        // Starts at y = 1000 and drops by 1000 to y = 0.
        aObject.transform.localPosition = Vector3.up * 1000;
        Hashtable hash = iTween.Hash(
                "amount",Vector3.up * -1000
                ,"time",0.5f
                ,"easetype",EaseType
                ,"oncomplete",OnOpened
                );
        iTween.MoveBy(aObject, hash);
    }
    
    public static void DownOut(GameObject aObject) {
        // Drops 1000, for example from y = 0 to -1000.
        Hashtable hash = iTween.Hash(
                "amount",Vector3.up * -1000
                ,"time",0.5f
                ,"easetype",EaseType
                ,"oncomplete",OnClosed
                );
        iTween.MoveBy(aObject, hash);
    }

    public static void HeaderSlideIn(GameObject aObject,GameObject cbObject)
    {
        // From x = -400, moving +625 ends at x = 225, the exact start of HeaderSlideOut, at a
        // fixed y of 297.
        aObject.transform.localPosition = new Vector3(  -400.0f,   297.0f,  0.0f);
        Hashtable hash = iTween.Hash(
                            "amount",Vector3.right * 625
                            ,"time",0.65f
                            ,"easetype",iTween.EaseType.easeOutExpo
                            ,"oncompletetarget",cbObject!=null ? cbObject : aObject
                            ,"oncomplete",OnOpened
                            );
        iTween.MoveBy(aObject, hash);
    }
    
    /// <summary>
    /// Same as above, plus ignoretimescale, so when ignoreTime is true the slide runs on real time
    /// even while Time.timeScale is 0.
    /// </summary>
    public static void HeaderSlideIn(GameObject aObject,GameObject cbObject,bool ignoreTime)
    {
        aObject.transform.localPosition = new Vector3(  -400.0f,   297.0f,  0.0f);
        Hashtable hash = iTween.Hash(
                            "amount",Vector3.right * 625
                            ,"time",0.65f
                            ,"ignoretimescale",ignoreTime
                            ,"easetype",iTween.EaseType.easeOutExpo
                            ,"oncompletetarget",cbObject!=null ? cbObject : aObject
                            ,"oncomplete",OnOpened
                            );
        iTween.MoveBy(aObject, hash);
    }
    
    public static void HeaderSlideOut(GameObject aObject,GameObject cbObject)
    {    
        // Snaps to x = 225 first, then moves 625 left back to x = -400.
        aObject.transform.localPosition = new Vector3(  225.0f,   297.0f, 0.0f);
        Hashtable hash = iTween.Hash(
                            "amount",Vector3.left * 625
                            ,"time",0.65f
                            ,"easetype",iTween.EaseType.easeOutExpo
                             ,"oncompletetarget",cbObject!=null ? cbObject : aObject
                            ,"oncomplete",OnClosed
                            );
        iTween.MoveBy(aObject, hash);
    }
    
    public static void HeaderSlideOut(GameObject aObject,GameObject cbObject,bool ignoreTime)
    {    
        aObject.transform.localPosition = new Vector3(  225.0f,   297.0f, 0.0f);
        Hashtable hash = iTween.Hash(
                            "amount",Vector3.left * 625
                            ,"time",0.65f
                            ,"ignoretimescale",ignoreTime
                            ,"easetype",iTween.EaseType.easeOutExpo
                            ,"oncompletetarget",cbObject!=null ? cbObject : aObject
                            ,"oncomplete",OnClosed
                            );
        iTween.MoveBy(aObject, hash);
    }
    
    public static void ContentsSlideIn(GameObject aObject){
        // Slides from x = -700 to 0; this overload sets no oncomplete, so no OnOpened is sent.
        aObject.transform.localPosition = new Vector3(  -700.0f,   0.0f, 0.0f);
        Hashtable hash = iTween.Hash(
                            "amount",Vector3.right * 700
                            ,"time",0.65f
                            ,"easetype",iTween.EaseType.easeOutExpo
                            );
        iTween.MoveBy(aObject, hash);
    }
    public static void ContentsSlideIn(GameObject aObject, GameObject cbObject,bool ignoreTime){
        // Same slide, plus the completion message and ignoretimescale.
        aObject.transform.localPosition = new Vector3(  -700.0f,   0.0f, 0.0f);
        Hashtable hash = iTween.Hash(
                            "amount",Vector3.right * 700
                            ,"time",0.65f
                            ,"ignoretimescale",ignoreTime
                            ,"easetype",iTween.EaseType.easeOutExpo
                            ,"oncompletetarget",cbObject!=null ? cbObject : aObject
                            ,"oncomplete",OnOpened
                            );
        iTween.MoveBy(aObject, hash);
    }
    public static void ContentsSlideOut(GameObject aObject){
        // Snaps to 0 and ends at x = -700; no completion message is sent.
        aObject.transform.localPosition = new Vector3(  0.0f,   0.0f, 0.0f);
        Hashtable hash = iTween.Hash(
                            "amount",Vector3.left * 700
                            ,"time",0.65f
                            ,"easetype",iTween.EaseType.easeOutExpo
                            );
        iTween.MoveBy(aObject, hash);
    }
    public static void ContentsSlideOut(GameObject aObject,GameObject cbObject,bool ignoreTime){
        aObject.transform.localPosition = new Vector3(  0.0f,   0.0f, 0.0f);
        Hashtable hash = iTween.Hash(
                            "amount",Vector3.left * 700
                            ,"time",0.65f
                            ,"ignoretimescale",ignoreTime
                            ,"easetype",iTween.EaseType.easeOutExpo
                            ,"oncompletetarget",cbObject!=null ? cbObject : aObject
                            ,"oncomplete",OnClosed
                            );
        iTween.MoveBy(aObject, hash);
    }
}
