/*
 * Holds per-enemy stats ordered by id, and EnemyList is a singleton serving an inspector-filled
 * list of them. The lookups read that list directly rather than a static copy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class EnemyData : System.IComparable<EnemyData>
{
    public string id;
    public float life;
    public int minDamage;
    public int maxDamage;
    public float moveSpeed;
    public int score;
    public float explodeRange;
    public float birthingSpeed;
    public float birthSpeed;
    public float birthTotalTime;
    public float minimalDistance;
    public float attackDistance;


    /// <summary>
    /// Every number starts at zero and the id starts empty, so an unset field reads as zero rather
    /// than as any usable default.
    /// </summary>
    public EnemyData()
    {
        id = string.Empty;
        life = 0;
        minDamage = 0;
        maxDamage = 0;
        moveSpeed = 0;
        score = 0;
        explodeRange = 0;
        birthingSpeed = 0;
        birthSpeed = 0;
        birthTotalTime = 0;
        minimalDistance = 0;
        attackDistance = 0;

    }
    public int CompareTo(EnemyData other)
    {
        return id.CompareTo(other.id);
    }
}
public class EnemyList : EL_Singleton<EnemyList>
{
    public List<EnemyData> enemyList;

    #region MonoBehaviour
    #region Awake
    protected override void Initialize()
    {

    }
    #endregion
    void Start()
    {
    }
    #endregion


    public List<EnemyData> GetAllList()
    {
        return enemyList;
    }
    /// <summary>
    /// Scans in list order with ==. It returns the first matching id, or null when none matches,
    /// and a null enemyList throws.
    /// </summary>
    public EnemyData GetEnemyDataByID(string enemyID)
    {
        foreach (EnemyData e in enemyList)
        {
            if (enemyID == e.id)
            {
                return e;
            }
        }
        return null;

    }

}
