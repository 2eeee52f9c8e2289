/*
 * Per-stage results, with a derived perfect flag, hit rate and star rating.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreData
{
    public int Kill;
    public int HeadShort;
    public int Combo;
    public int Shell;
    public int Hit;
    public int Score;
    public float Health;
    public float MaxHealth;
    public bool Continued;

    public bool Perfect {
        get {
            return Health == MaxHealth;
        }
    }
    public float HitRate {
        get {
            // With no shells fired the rate is 0, and the ratio is capped at 1.
            return (Shell == 0) ? 0 : Mathf.Clamp((float)Hit/(float)Shell, 0, 1.0f);
        }
    }
    /// <summary>
    /// Example: health 80 of 100 gives 3 stars, or 2 if continued; 60 gives 2, or 1 if continued;
    /// 50 gives 1; a score of 0 gives 0 in every case.
    /// </summary>
    public int Star {
        get {
            if (Score == 0) return 0;
            
            if (Health / MaxHealth > 0.75f) {
                if (Continued)
                    return 2;
                else return 3;
            }
            else if (Health / MaxHealth > 0.5f) {
                if(Continued)
                    return 1;
                else
                    return 2;
            }
            else return 1;
        }
    }
    
    public void Initialize()
    {
        // Health and MaxHealth are not reset here; the player's setters supply them.
        Kill = HeadShort = Combo = Shell = Score = Hit = 0;
        Continued = false;
    }
}
