/*
 * Rank entries hold an id, a localization key and a condition number, and sort by id. RankList is
 * a singleton that returns the inspector-filled list or finds a single entry by id.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RankData : System.IComparable<RankData>
{
    public int id;
    public string localizeKey;
    public int condition;

    public RankData()
    {
        id = 0;
        localizeKey = string.Empty;
        condition = 0;

    }
    public int CompareTo(RankData other)
    {
        return id.CompareTo(other.id);
    }
}

public class RankList : EL_Singleton<RankList>
{
    public List<RankData> rankList;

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

    public List<RankData> GetAllList()
    {

        return rankList;
    }
    /// <summary>
    /// Returns the first entry whose id matches, or null when none does; a null rankList throws.
    /// </summary>
    public RankData GetRankDataByID(int rankID)
    {
        foreach (RankData s in rankList)
        {
            if (rankID == s.id)
            {
                return s;
            }
        }
        return null;

    }
}
