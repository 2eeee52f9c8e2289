/*
 * Keeps the current stage's score and saves or reads per-index totals through TotalScoreSave.
 */
using UnityEngine;

public class ScoreController : EL_Singleton<ScoreController>
{
    public ScoreData StageScore;
    public void Save(int index){
        EL_Singleton<TotalScoreSave>.GetInstance().SetTotalScore(index, StageScore);
    }

    public ScoreData Get(int index){
        return EL_Singleton<TotalScoreSave>.GetInstance().GetScore(index);
    }
}
