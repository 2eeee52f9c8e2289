/*
 * Describes enemy behaviour as an id plus an ordered list of action-step names, with conversion to
 * and from comma-separated text. EnemyAIList is a singleton that exposes an inspector-filled list
 * of these. Its Start copies that list into a static field, which both lookups read.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EnemyAIData : System.IComparable<EnemyAIData>
{

    public string id;

    public List<EnemyActionStep> enemyActionSteps;

    public EnemyAIData()
    {
        id = string.Empty;
        enemyActionSteps = new List<EnemyActionStep>();
    }
    /// <summary>
    /// Orders by id using string.CompareTo, which is culture-sensitive; a null other or a null id
    /// throws.
    /// </summary>
    public int CompareTo(EnemyAIData other)
    {
        return id.CompareTo(other.id);
    }
    /// <summary>
    /// Joins the step names with commas and adds no trailing comma: steps Move and Shoot give
    /// "Move,Shoot", and no steps give an empty string.
    /// </summary>
    public string ListToCsvString()
    {
        string result = string.Empty;
        for (int i = 0; i < enemyActionSteps.Count; i++)
        {
            result += enemyActionSteps[i].actionName;
            if (i != enemyActionSteps.Count - 1) result += ",";

        }
        return result;

    }
    public void CsvStringToList(string[] importStr)
    {
        // Reads only every third element, starting at index 0, as a step name: {"A","x","y","B"}
        // adds steps A and B. Steps are appended, so any existing ones stay.
        for (int i = 0; i < importStr.Length; i += 3)
            {
                EnemyActionStep enemyActionStep = new EnemyActionStep();

                enemyActionStep.actionName = importStr[i];

                enemyActionSteps.Add(enemyActionStep);
            }
          
        
    }
}
[System.Serializable]
public class EnemyActionStep
{
    public string actionName;
  
    public EnemyActionStep()
    {
        actionName = string.Empty;

    }

}
public class EnemyAIList : EL_Singleton<EnemyAIList>
{
    public List<EnemyAIData> enemyAIList;

    #region 座機は更地
    private static List<EnemyAIData> sEnemyAIList;
    #endregion

    #region MonoBehaviour
    #region Awake
    protected override void Initialize()
    {

    }
    #endregion
    void Start()
    {
        // Until Start runs, sEnemyAIList is null, so GetAllList returns null and
        // GetEnemyAIDataByID throws.
        sEnemyAIList = EnemyAIList.GetInstance().enemyAIList;
    }
    #endregion


    public List<EnemyAIData> GetAllList()
    {
        return sEnemyAIList;
    }
    /// <summary>
    /// Searches in list order, so the first entry with a matching id wins; null means no entry
    /// matched.
    /// </summary>
    public EnemyAIData GetEnemyAIDataByID(string id)
    {
        foreach (EnemyAIData e in sEnemyAIList)
        {
            if (e.id == id)
            {
                return e;
            }
        }
        return null;
    }
}
