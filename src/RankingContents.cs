using UnityEngine;

/// <summary>
/// One ranking row: rank, user name and score.
/// </summary>
public class RankingContents : MonoBehaviour {
	public exSpriteFont Rank;
	public exSpriteFont Name;
	public exSpriteFont Score;

	public void Set( RankingElement element ) {
		Rank.text = element.userRanking.ToString();
		Name.text = element.userName;
		Score.text = element.userScore.ToString();
	}

	public void Clean() {
		Rank.text = string.Empty;
		Name.text = string.Empty;
		Score.text = string.Empty;
	}
}
