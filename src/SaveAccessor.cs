/*
 * Exposes the inspector-assigned stage and player save objects through static fields. Start fills
 * these fields, so they stay null until it runs.
 */
using UnityEngine;

public class SaveAccessor : EL_Singleton<SaveAccessor>
{
    public StageSave stageSave;
    public PlayerSave playerSave;
    #region 座機は更地
    public static StageSave Stage;
    public static PlayerSave Player;
    #endregion

    #region MonoBehaviour
    #region Awake
    protected override void Initialize()
    {

    }
    #endregion
    void Start()
    {
        Stage = SaveAccessor.GetInstance().stageSave;
        Player = SaveAccessor.GetInstance().playerSave;

    }
    #endregion

}
