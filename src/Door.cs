/*
 * Animates two door panels that slide apart or together for the move into battle. Open and Close
 * snap both panels to the opposite end, tween them over 0.5 seconds, play a sound and return the
 * duration. Only the Bottom tween carries the completion callback, which runs the caller's action.
 */
using UnityEngine;
using System;

/// <summary>
/// バトルに行くときの扉開閉のvfxスクリプト
/// </summary>
public class Door : EL_Singleton<Door> {
  public GameObject Top;
  public GameObject Bottom;

  /// <summary>
  /// Panel heights are mirrored: Top uses +y and Bottom uses −y.
  /// </summary>
  public const float OpenPosition = 800.0f;
  public const float ClosePosition = 209.0f;

  /// <summary>
  /// The door starts hidden until Close shows it.
  /// </summary>
  void Start() {
    gameObject.SetActive( false );
  }

  /// <summary>
  /// 扉を開く
  /// </summary>
  /// <returns>アニメーション時間</returns>
  public float Open( Action opened ) {
    // Snapping to the closed pose first makes the open tween always start from the same place.
    Top.transform.localPosition = Vector3.up * ClosePosition;
    Bottom.transform.localPosition = Vector3.down * ClosePosition;

    float time = 0.5f;
    iTween.MoveTo( Top,
      iTween.Hash(
        "y", OpenPosition,
        "islocal", true,
        "time", time,
        "easetype", iTween.EaseType.easeInExpo )
    );
    iTween.MoveTo( Bottom,
      iTween.Hash(
        "y", -OpenPosition,
        "islocal", true,
        "time", time,
        "easetype", iTween.EaseType.easeInExpo,
        "oncomplete", "OnOpenCompleted",
        "oncompletetarget", this.gameObject,
        "oncompleteparams", opened
      )
    );
    SoundController.PlaySE( SoundController.SEClips.door_open );
    return time;
  }

  public void OnOpenCompleted( Action opened ) {
    // Hides the door once it is fully open, then runs the caller's action if one was given.
    gameObject.SetActive( false );
    if( opened != null ) {
      opened.Invoke();
    }
  }

  public float Close( Action closed ) {
    // The door is shown first so that the closing motion is visible.
    gameObject.SetActive( true );
    SoundController.PlaySE( SoundController.SEClips.door_close );

    Top.transform.localPosition = Vector3.up * OpenPosition;
    Bottom.transform.localPosition = Vector3.down * OpenPosition;

    float time = 0.5f;
    iTween.MoveTo( Top,
      iTween.Hash(
        "y", ClosePosition,
        "islocal", true,
        "time", time,
        "easetype", iTween.EaseType.easeInExpo )
    );
    iTween.MoveTo( Bottom,
      iTween.Hash(
        "y", -ClosePosition,
        "islocal", true,
        "time", time,
        "easetype", iTween.EaseType.easeInExpo,
        "oncomplete", "OnClosedCompleted",
        "oncompletetarget", this.gameObject,
        "oncompleteparams", closed
      )
    );
    return time;
  }

  /// <summary>
  /// The door stays shown after closing until Open finishes.
  /// </summary>
  public void OnClosedCompleted( Action closed ) {
    if( closed != null ) {
      closed.Invoke();
    }
  }
}
