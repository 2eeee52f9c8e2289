/*
 * Holds one ranking row's rank, name and score; the parameterless constructor starts from Clear's
 * zeros and empty name.
 */
using UnityEngine;

public class RankingElement {
	public int userRanking;
	public string userName;
	public int userScore;

	public RankingElement(int rank, string name, int score){
		userRanking = rank;
		userName = name;
		userScore = score;
	}

	public RankingElement(){
		Clear();
	}

	public void Clear() {
		userRanking = 0;
		userName = string.Empty;
		userScore = 0;
	}
}
