using UnityEngine;
using System;


public class ScennarioList : DataSetList<int, ScennarioData>
{
   
}
[Serializable]
public class ScennarioData : IData
{

    /// <summary>
    /// インデックス
    /// </summary>
    public int Index;
    /// <summary>
    /// ダメージレート
    /// </summary>
    public float DamageRate;
    /// <summary>
    /// 体力レート
    /// </summary>
    public float LifeRate;
    /// <summary>
    /// スコアレート
    /// </summary>
    public float ScoreRate;
    /// <summary>
    /// Index is the key in ScennarioList, so each Index must be unique.
    /// </summary>
    public object GetKey()
    {
        return Index;
    }
}
