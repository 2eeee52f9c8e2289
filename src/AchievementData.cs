using UnityEngine;

[System.Serializable]
public class AchievementData : IData
{

    /// <summary>
    /// 実績ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 解除条件
    /// </summary>
    public AchievementCondition Condition;
    /// <summary>
    /// 達成数値
    /// </summary>
    public int Number;
    /// <summary>
    /// 次の実績解除ID・
    /// </summary>
    public string NextUnlockID;
    /// <summary>
    /// レアリティ
    /// </summary>
    public RarityType Type;

    /// <summary>
    /// デフォルト値
    /// </summary>
    public int Default;
    public object GetKey()
    {
        return ID;
    }

}
/// <summary>
/// Pairs an achievement ID with its state value.
/// </summary>
public class AchievementStateSet
{

    public int ID;

    public int State;

    
}
public class AchievementList : DataSetList<int, AchievementData>
{
 
}
