/*
 * Serializable stage layout: a stage is a list of sequences, and each sequence has a path name and
 * a list of spawners. The constructors create empty lists, so new instances never hold null lists.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StageData
{
    public List<SequenceData> SequenceList;

    /// <summary>
    /// 詳細ステージデータ
    /// </summary>
    public StageData()
    {
        SequenceList = new List<SequenceData>();
    }
}
[System.Serializable]
public class SequenceData
{
    public List<SpawnerData> SpawnerList;

    public string PathName;
    /// <summary>
    /// ステージ用のシークエンスデータ
    /// </summary>
    public SequenceData()
    {
        SpawnerList = new List<SpawnerData>();

    }
}
