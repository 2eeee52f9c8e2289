/*
 * Holds AI action parameters as a Unity asset. The inspector fills one array per action kind, and
 * OnEnable copies each array into a dictionary keyed by actionName so entries can be fetched by
 * action name. Every entry type derives from AIDataBase, which supplies that key. The arrays are
 * the stored data, while the dictionaries exist only in memory and stay empty until OnEnable has
 * run.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// AIのデータ．
/// 
/// </summary>
public class AITableData : ScriptableObject
{

    //インスペクタに公開されているデータリスト
    public AITableMove[] AITableMoves;
    public AITableShoot[] AITableShoots;
    public AITableIdle[] AITableIdles;
    public AITableJump[] AITableJumps;
    public AITableBarrage[] AITableBarrages;
    public AITableSuiside[] AITableSuisides;
    public AITableAim[] AITableAims;
    public AITableNothing[] AITableNothings;


    //ファクトリがアクセスするアクション名と対応したデータの辞書


    //移動
    public Dictionary<string, AITableMove> AIMoves =
        new Dictionary<string, AITableMove>();
    //射撃(攻撃)
    public Dictionary<string, AITableShoot> AIShoots =
        new Dictionary<string, AITableShoot>();
    //IDLE
    public Dictionary<string, AITableIdle> AIIdles =
        new Dictionary<string, AITableIdle>();
    //JUMP
    public Dictionary<string, AITableJump> AIJumps =
        new Dictionary<string, AITableJump>();
    //バラ撒き射撃
    public Dictionary<string, AITableBarrage> AIBarrages =
        new Dictionary<string, AITableBarrage>();
    //自殺行為
    public Dictionary<string, AITableSuiside> AISuisides =
        new Dictionary<string, AITableSuiside>();
    //狙って撃ち
    public Dictionary<string, AITableAim> AIAims =
        new Dictionary<string, AITableAim>();
    //なにもしないAI
    public Dictionary<string, AITableNothing> AINothings =
        new Dictionary<string, AITableNothing>();



    public AITableData() { }

    /// <summary>
    /// Each loop uses Dictionary.Add, so a repeated actionName within one array throws
    /// ArgumentException and a null actionName throws ArgumentNullException, which stops every loop
    /// after it. The dictionaries are never cleared here, so filling them twice on the same
    /// instance fails the same way. The same name may appear in different arrays, since each kind
    /// has its own dictionary.
    /// </summary>
    private void OnEnable()
    {
        //インスペクタからデータリストを取り出して辞書に登録.
        foreach (AITableMove m in this.AITableMoves)
            AIMoves.Add(m.actionName, m);

        // A null array makes its foreach throw NullReferenceException, which leaves this
        // dictionary and the later ones unfilled.
        foreach (AITableShoot m in AITableShoots)
            AIShoots.Add(m.actionName, m);

        foreach (AITableIdle m in AITableIdles)
            AIIdles.Add(m.actionName, m);

        foreach (AITableJump m in AITableJumps)
            AIJumps.Add(m.actionName, m);

        foreach (AITableBarrage m in AITableBarrages)
            AIBarrages.Add(m.actionName, m);

        foreach (AITableSuiside m in AITableSuisides)
            AISuisides.Add(m.actionName, m);

        foreach (AITableAim m in AITableAims)
            AIAims.Add(m.actionName, m);

        foreach (AITableNothing m in AITableNothings)
            AINothings.Add(m.actionName, m);

    }
}

/// <summary>
/// 追加したActionはこのクラスか継承を利用して実装する .
/// </summary>
[System.Serializable]
public abstract class AIDataBase
{
    //ステップを示すキー
    public string actionName;
}
/// <summary>
/// Move用データ.
/// </summary>
[System.Serializable]
public class AITableMove : AIDataBase
{
    public Vector3 Target;
}
/// <summary>
/// 射撃用データ.
/// </summary>
[System.Serializable]
public class AITableShoot : AIDataBase
{

    /// <summary>
    /// These are count bounds; nothing here checks that MinCount is not above MaxCount.
    /// </summary>
    public int MinCount;
    public int MaxCount;
}
/// <summary>
/// Idle用データ
/// </summary>
[System.Serializable]
public class AITableIdle : AIDataBase
{
    /// <summary>
    /// These are delay bounds; nothing here orders or clamps them.
    /// </summary>
    public float MinDelay;
    public float MaxDelay;
}

/// <summary>
/// Jump用データ
/// </summary>
[System.Serializable]
public class AITableJump : AIDataBase
{
    /// <summary>
    /// Each JumpArray holds one path of points.
    /// </summary>
    public JumpArray[] Paths;

    public float[] Times;
    /// <summary>
    /// Builds a new list with one entry per element of Paths, in the same order. Each entry holds
    /// that element's ary array itself rather than a copy, so changes made through the returned
    /// arrays reach the asset data. A null Paths or a null element throws NullReferenceException.
    /// </summary>
    public List<Vector3[]> getPathList()
    {
        List<Vector3[]> pathlist = new List<Vector3[]>();

        for (int i = 0; i < Paths.Length; i++)
        {
            pathlist.Add(Paths[i].ary);
        }
        return pathlist;
    }
}
/// <summary>
/// Unity's serializer does not store arrays of arrays, so each point path is wrapped in this class
/// to let Paths appear as an array in the inspector.
/// </summary>
[System.Serializable]
public class JumpArray
{
    public Vector3[] ary;
}
/// <summary>
/// バラ撒き射撃用データ
/// </summary>
[System.Serializable]
public class AITableBarrage : AIDataBase
{

    public int Bullet;
    public int MinCount;
    public int MaxCount;
}
/// <summary>
/// 自殺行為用データ
/// </summary>
[System.Serializable]
public class AITableSuiside : AIDataBase
{

    public float time;
    public Vector3[] Path;
}

/// <summary>
/// Aim用データ
/// </summary>
[System.Serializable]
public class AITableAim : AIDataBase
{
    public float MinDelay;
    public float MaxDelay;
}

/// <summary>
/// なにもしないAI用データ.
/// </summary>
[System.Serializable]
public class AITableNothing : AIDataBase
{
    public float MinDelay;
    public float MaxDelay;
}
