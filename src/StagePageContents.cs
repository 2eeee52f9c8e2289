using UnityEngine;

/// <summary>
/// One stage tab of the stage select carousel: name, lock, high score and up to three stars.
/// </summary>
public class StagePageContents : MonoBehaviour {
	public exSpriteFont StageName;
	public exSpriteFont HighScore;
	public exSprite Lock;
	public exSprite Star1;
	public exSprite Star2;
	public exSprite Star3;

	public int StageNum { get; private set; }

	public void Init( int stageNum ) {
		StageNum = stageNum;
		StageName.text = GameString.GetString( string.Format( "STAGE_NAME_{0:D3}", stageNum ) );
	}

	/// <summary>
	/// Must run before the buttons' Start, which binds their callbacks.
	/// </summary>
	public void SetButtonCallBack( GameObject target ) {
		foreach( EX2D_Button button in GetComponentsInChildren<EX2D_Button>() ) {
			button.CallBackClass = target;
		}
	}

	public void SetStageLock( bool isLock ) {
		Lock.enabled = isLock;
	}

	public void SetHighScore( int score ) {
		HighScore.text = score.ToString();
	}

	public void SetStars( int stars ) {
		Star1.enabled = stars >= 1;
		Star2.enabled = stars >= 2;
		Star3.enabled = stars >= 3;
	}
}
