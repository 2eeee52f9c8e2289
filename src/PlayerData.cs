/*
 * Singleton component holding the player's life value; its lifecycle hooks do nothing.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData : EL_Singleton<PlayerData>
{
    public int life;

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
}
