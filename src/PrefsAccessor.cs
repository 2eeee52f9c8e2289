/*
 * Wraps Unity PlayerPrefs in static getters and setters for sound and control settings, player
 * progress, achievements, daily login and present flags, per-index score totals and item counts.
 * Each value lives under a fixed key or under a key built from a prefix plus an index or name, and
 * booleans are stored as the ints 1 and 0. Initialize runs InitializeSaveData, which writes
 * first-run defaults once, and Reset wipes everything and writes them again. Only Save, Reset,
 * LoadDailyPresentStatus and ResetRankingScore call PlayerPrefs.Save; the other setters leave
 * their changes pending. LoadDailyPresentStatus and ResetRankingScore compare the native boot time
 * with a stored time to detect a new day.
 */
using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// セーブの初期化処理とかゲーム設定[BGMのON/OFFとかタイムラグ設定]てきな奴。
/// </summary>
public class PrefsAccessor : EL_Singleton<PrefsAccessor>
{


/// <summary>
/// Keys
/// </summary>
    private const string SYSTEM_INITIALIZED="SystemInitialized";
    #region SystemData
    /// <summary>
    /// These strings are the stored keys. Renaming one leaves values saved under the old name
    /// unread, so the getters fall back to their defaults.
    /// </summary>
    private const string SYSTEM_USE_BGM = "SystemUseBGM";
    private const string SYSTEM_USE_SE = "SystemUseSE";
    private const string SYSTEM_USE_VIBE = "SystemUseVibe";
    private const string SYSTEM_USE_POSTEFF = "SystemUsePostEffect";
    private const string SYSTEM_USE_R_HAND = "SystemUseRightHand";
    private const string SYSTEM_SENSITIVITY = "SystemSensitivity";
    #endregion
    #region PlayerData
    private const string PLAYER_RANK = "PlayerRank";
    private const string PLAYER_GUTS = "PlayerGuts";
    private const string PURCHASED_GUTS = "PlayerPurchasedGuts";
    private const string PURCHASED_BOMB = "PlayerPurchasedBomb";
    private const string PURCHASED_ATK = "PlayerPurchasedAtk";
    
    /// <summary>
    /// These are templates for string.Format: id 7 becomes "AchieveUnlock_7".
    /// </summary>
    private const string AC_FORMAT = "AchieveCount_{0}";
    private const string AC_UNLOCK = "AchieveUnlock_{0}";

    private const string LATEST_CLEARED_STAGE= "LatestClearedStage";
    private const string LATEST_CHALLENGED_STAGE= "LatestChallengedStage";

    private const string ADS_REMOVER = "AdsRemover";
    private const string DISPLAY_REVIEW_WINDOW = "DispReviewWnd";

    private const string OPENING_PLAYED = "OpeningPlayed";
    private const string ENDING_PLAYED = "EndingPlayed";
    #endregion
    #region DailyFlags
    private const string BOOT_SERVER_TIME = "BootServerTime";
    private const string DAILY_PRESENT_SLOT = "DailyPresent";
    private const string DAILY_PRESENT_FIRST= "DailyPresentFirst";

    private const string LAST_LOGIN_DATE = "LastLoginDate";
    private const string LOGIN_COUNT = "LoginCount";

    private const string USER_NAME = "UserName";

    private const string RANKING_SCORE = "RankingScore";
    private const string RANKING_BOOT_SERVER_TIME = "RankingBootServerTime";

    private const string FRIEND_REG_CODE_USED = "FriendCodeUsed";
    private const string FRIEND_INVITE_COUNT = "FriendInviteCount";
    private const string FRIEND_ALREADY_RECV = "FriendInviteAlreadyReceived";

    /// <summary>
    /// 動画回復制限用
    /// </summary>
    private const string INTERVAL_HEAL_DATE = "IntervalHealDate";

    #endregion
    #region Scoredata
    /// <summary>
    /// These are prefixes. The score methods append an index by string concatenation, so
    /// TOTAL_SCORE with index 2 reads "TotalScoreData2".
    /// </summary>
    private const string TOTAL_SCORE = "TotalScoreData";
    private const string TOTAL_SCORE_KILL = "TotalScoreKillData";
    private const string TOTAL_SCORE_HEADSHORT = "TotalScoreHeadShortData";
    private const string TOTAL_SCORE_COMOB = "TotalScoreComobData";
    private const string TOTAL_SCORE_SHELL = "TotalScoreShellData";
    private const string TOTAL_SCORE_HIT = "TotalScoreHitData";
    private const string TOTAL_SCORE_HEALTH = "TotalScoreHealthData";
    private const string TOTAL_SCORE_MAXHEALTH = "TotalScoreMaxHealthData";
    private const string TOTAL_CONTINUED = "TotalContinued";
    /// <summary>
    /// ACHIEVEMENT_STATES holds every achievement state as one comma-separated string of ints.
    /// ACHIEVEMENT_NUMBERS is instead a prefix with a condition name appended.
    /// </summary>
    private const string ACHIEVEMENT_STATES = "AchievementStatesData";
    private const string ACHIEVEMENT_NUMBERS = "AchievementNumbersData";
    #endregion
    #region
    /// <summary>
    /// This prefix is joined with an item name, as in "ItemCountData" plus "Life".
    /// </summary>
    private const string ITEM_COUNT = "ItemCountData";
    #endregion
    #region Private Fields
    /// <summary>
    /// デイリープレゼント用フラグ
    /// </summary>
    private static bool sIsDailyPresentSlot;
    /// <summary>
    /// 開いている日付かどうの
    /// </summary>
    private static bool sIsDairyPresentEnable;

    #endregion

    #region SystemData Accessor
    /// <summary>
    /// 初期化フラグの取得
    /// 初期化を終わっている？
    /// </summary>
    /// <returns></returns>
    private static bool GetSystemInitialized()
    {
        // GetInt without a default returns 0 for a missing key, so only a stored 1 counts as
        // initialized.
        return (PlayerPrefs.GetInt(SYSTEM_INITIALIZED)  == 1);
    }
    /// <summary>
    /// セーブ情報があるか判定する為の初期化フラグを立てる
    /// </summary>
    /// <param name="flag"></param>
    private static void SetSystemInitialized(bool flag)
    {
        PlayerPrefs.SetInt(SYSTEM_INITIALIZED, (flag) ? 1 : 0);
    }
    /// <summary>
    /// BGMに適用するか
    /// </summary>
    /// <returns></returns>
    public static bool GetUseBGM()
    {
        // A missing key reads as 0, so BGM counts as off until InitializeSaveData writes true. The
        // same holds for SE, vibration and the post effect below.
        return (PlayerPrefs.GetInt(SYSTEM_USE_BGM) == 1) ? true : false;
    }
    /// <summary>
    /// SEに適用するか
    /// </summary>
    /// <returns></returns>
    public static bool GetUseSE()
    {
        return (PlayerPrefs.GetInt(SYSTEM_USE_SE) == 1) ? true : false;
    }
    /// <summary>
    /// バイブレーションに適用するか
    /// </summary>
    /// <returns></returns>
    public static bool GetUseVIBE()
    {
        return (PlayerPrefs.GetInt(SYSTEM_USE_VIBE) == 1) ? true : false;
    }
    /// <summary>
    /// ポストエフェクトに適用するか
    /// </summary>
    /// <returns></returns>
    public static bool GetUseEffect()
    {
        return (PlayerPrefs.GetInt(SYSTEM_USE_POSTEFF) == 1) ? true : false;
    }
    /// <summary>
    /// 右腕をつかってるか
    /// </summary>
    /// <returns></returns>
    public static bool GetUseRightHand()
    {
        // This value is stored inverted: 0 means right hand, so a missing key reads as right hand.
        // SetUseRightHand writes the matching inverse.
        return (PlayerPrefs.GetInt(SYSTEM_USE_R_HAND) == 0) ? true : false;
    }
       /// <summary>
    /// プレイヤー感度の取得
    /// </summary>
    /// <returns></returns>
    public static int GetSensitivity()
    {
        // Falls back to 5 when never saved; neither this getter nor SetSensitivity clamps the
        // value.
        return PlayerPrefs.GetInt(SYSTEM_SENSITIVITY, 5);
    }
    /// <summary>
    /// BGM適用するか
    /// </summary>
    /// <param name="flag"></param>
    public static void SetUseBGM(bool flag)
    {
        PlayerPrefs.SetInt(SYSTEM_USE_BGM, (flag) ? 1 : 0);
    }
    /// <summary>
    /// SE使用するか
    /// </summary>
    /// <param name="flag"></param>
    public static void SetUseSE(bool flag)
    {
        PlayerPrefs.SetInt(SYSTEM_USE_SE, (flag) ? 1 : 0);
    }
    /// <summary>
    /// バイブ適用するか
    /// </summary>
    /// <param name="flag"></param>
    public static void SetUseVIBE(bool flag)
    {
        PlayerPrefs.SetInt(SYSTEM_USE_VIBE, (flag) ? 1 : 0);
    }

    /// <summary>
    /// ポストエフェクト適用するか
    /// </summary>
    /// <param name="flag"></param>
    public static void SetUseEffect(bool flag)
    {
        PlayerPrefs.SetInt(SYSTEM_USE_POSTEFF, (flag) ? 1 : 0);
    }

    /// <summary>
    /// 右腕をつかうか
    /// </summary>
    /// <param name="flag"></param>
    public static void SetUseRightHand(bool flag)
    {
        PlayerPrefs.SetInt(SYSTEM_USE_R_HAND, (flag) ? 0 : 1);

    }
  
    /// <summary>
    /// センシティビティのセーブ
    /// </summary>
    /// <param name="sensi"></param>
    public static void SetSensitivity(int sensi)
    {
        PlayerPrefs.SetInt(SYSTEM_SENSITIVITY, sensi);
    }
    #endregion
    #region PlayerData Accessor
    public static int GetPlayerRank()
    {
        // The player values read as 0 until they are first set.
        return PlayerPrefs.GetInt(PLAYER_RANK, 0);
    }
    public static int GetPlayerGuts()
    {
        return PlayerPrefs.GetInt(PLAYER_GUTS, 0);
    }
    public static int GetPurchasedGuts()
    {
        return PlayerPrefs.GetInt(PURCHASED_GUTS, 0);
    }
    public static int GetPurchasedBomb()
    {
        return PlayerPrefs.GetInt(PURCHASED_BOMB, 0);
    }
    public static int GetPurchasedAtk()
    {
        return PlayerPrefs.GetInt(PURCHASED_ATK, 0);
    }
    public static void SetPlayerRank(int val)
    {
        PlayerPrefs.SetInt(PLAYER_RANK, val);
    }
    public static void SetPlayerGuts(int val)
    {
        PlayerPrefs.SetInt(PLAYER_GUTS, val);
    }
    public static void SetPurchasedGuts(int val)
    {
        PlayerPrefs.SetInt(PURCHASED_GUTS, val);
    }
    public static void SetPurchasedBomb(int val)
    {
        PlayerPrefs.SetInt(PURCHASED_BOMB, val);
    }
    public static void SetPurchasedAtk(int val)
    {
        PlayerPrefs.SetInt(PURCHASED_ATK, val);
    }
     
    #endregion
    #region Achieve Accessor
    public static bool GetAchieveUnlock(int id)
    {
        // Builds the key from AC_UNLOCK, so an id that was never set reads as locked.
        return (PlayerPrefs.GetInt(string.Format(AC_UNLOCK,id))==1); 
    }
    public static void SetAchieveUnlock(int id, bool val)
    {
         PlayerPrefs.SetInt(string.Format(AC_UNLOCK, id),(val)?1:0); 
    }
    public static int GetLatestClearedStage()
    {
        // Returns -1 when never saved, which is the same value InitializeSaveData writes.
        return PlayerPrefs.GetInt(LATEST_CLEARED_STAGE,-1);
    }
    public  static void SetLatestClearedStage(int val)
    {
        PlayerPrefs.SetInt(LATEST_CLEARED_STAGE, val);
    }
    public static int GetLatestChallengedStage()
    {
        return PlayerPrefs.GetInt(LATEST_CHALLENGED_STAGE, 0);
    }
    public static void SetLatestChallengedStage(int val)
    {
        PlayerPrefs.SetInt(LATEST_CHALLENGED_STAGE, val);
    }

    public static bool GetAdsRemoved()
    {
        return PlayerPrefs.GetInt(ADS_REMOVER, 0) == 1;
    }
    public static void SetAdsRemoved(bool val)
    {
        PlayerPrefs.SetInt(ADS_REMOVER, val?1:0);
    }

    public static bool GetReviewWindowShowed()
    {
        return PlayerPrefs.GetInt(DISPLAY_REVIEW_WINDOW, 0) == 1;
    }

    public static void SetReviewWindowShowed(bool state)
    {
        PlayerPrefs.SetInt(DISPLAY_REVIEW_WINDOW, state ?  1 : 0);
    }

    /// <summary>
    /// Returns the raw int, unlike GetEndingPlayed, which maps its value to a bool.
    /// </summary>
    public static int GetOpeningPlayed()
    {
        return PlayerPrefs.GetInt(OPENING_PLAYED, 0);
    }

    public static void SetOpeningPlayed(int state)
    {
        PlayerPrefs.SetInt(OPENING_PLAYED, state);
    }

    public static bool GetEndingPlayed()
    {
        return PlayerPrefs.GetInt(ENDING_PLAYED, 0) == 1;
    }
    public static void SetEndingPlayed(bool val)
    {
        PlayerPrefs.SetInt(ENDING_PLAYED, val?1:0);
    }
    #endregion
    #region DailyFlag Accessor
    /// <summary>
    /// その日初めての起動かそれを判定する
    /// </summary>
    /// <returns></returns>
    public static bool IsDailyPresentEnable()
    {
        // This flag lives only in memory and is never written to PlayerPrefs. It is false after
        // launch until LoadDailyPresentStatus or SetDailyPresentEnable sets it.
        return sIsDairyPresentEnable;
    }
    public static bool SetDailyPresentEnable(bool flag)
    {
        // The assignment expression returns the new value, so callers get flag back.
        return sIsDairyPresentEnable = flag;
    }
    /// <summary>
    /// デイリープレゼントを受け取れるか
    /// </summary>
    /// <returns></returns>
    public static bool IsDailyPresentSlotActive()
    {
        return sIsDailyPresentSlot;
    }
    public static void SetDailyPresentSlotActive(bool flag)
    {
        // Updates the in-memory flag and the stored value together, unlike SetDailyPresentEnable.
        sIsDailyPresentSlot = flag;
        PlayerPrefs.SetInt(DAILY_PRESENT_SLOT, (flag) ? 1 : 0);
    }

    /// <summary>
    /// 最終起動日を入れる
    /// </summary>
    /// <param name="date"></param>
    public static void SetLastLoginDate(string date)
    {
        PlayerPrefs.SetString(LAST_LOGIN_DATE, date);
    }
    /// <summary>
    /// 最終起動日を得る
    /// </summary>
    /// <returns></returns>
    public static string GetLoastLoginDate()
    {
        // GetString without a default gives an empty string when nothing is saved.
        return PlayerPrefs.GetString(LAST_LOGIN_DATE);
    }
    /// <summary>
    /// 起動回数を入れる
    /// </summary>
    /// <param name="count"></param>
    public static void SetLoginCount(int count)
    {
        PlayerPrefs.SetInt(LOGIN_COUNT, count);
    }
    /// <summary>
    /// 起動回数を得る
    /// </summary>
    /// <returns></returns>
    public static int GetLoginCount()
    {
        // Returns 0 when nothing was ever saved.
        return PlayerPrefs.GetInt(LOGIN_COUNT);
    }
    /// <summary>
    /// ランキングに出すユーザ名の取得
    /// </summary>
    /// <returns></returns>
    public static string GetUserName()
    {
        return PlayerPrefs.GetString(USER_NAME, string.Empty);
    }
    /// <summary>
    /// ユーザ名のセーブ
    /// </summary>
    /// <param name="val"></param>
    public static void SetUserName(string val)
    {
        // Null and empty input both end up stored as an empty string.
        PlayerPrefs.SetString(USER_NAME, (val == string.Empty || val == null) ? string.Empty : val);
    }
    /// <summary>
    /// ランキングスコア取得
    /// これはランキング送信後リセットするという
    /// </summary>
    /// <returns></returns>
    public static int GetRankingScore()
    {
        return PlayerPrefs.GetInt(RANKING_SCORE, 0);
    }
    /// <summary>
    /// ランキングのスコアセーブ
    /// </summary>
    /// <param name="val"></param>
    public static void SetRankingScore(int val)
    {
        PlayerPrefs.SetInt(RANKING_SCORE, val);
    }
    /// <summary>
    /// 一回でも招待コード入れてる？
    /// </summary>
    /// <returns></returns>
    public static bool GetFriendCodeUsed()
    {
        return PlayerPrefs.GetInt(FRIEND_REG_CODE_USED, 0) == 1;
    }
    /// <summary>
    /// 招待コード入れた履歴残します
    /// </summary>
    /// <param name="val"></param>
    public static void SetFriendCodeUsed(bool val)
    {
        PlayerPrefs.SetInt(FRIEND_REG_CODE_USED, (val) ? 1 : 0);
    }
    /// <summary>
    /// フレンド招待の回数を取得（残回数ではない）
    /// </summary>
    /// <returns></returns>
    public static int GetFriendInviteCount()
    {
        return PlayerPrefs.GetInt(FRIEND_INVITE_COUNT, 0);
    }
    /// <summary>
    /// フレンド招待の回数セーブ
    /// </summary>
    /// <param name="val"></param>
    public static void SetFriendInviteCount(int val)
    {
        PlayerPrefs.SetInt(FRIEND_INVITE_COUNT, val);
    }
    /// <summary>
    /// すでに招待を受け取ってあるか
    /// </summary>
    /// <returns></returns>
    public static int GetFriendAlreadyReceived()
    {
        return PlayerPrefs.GetInt(FRIEND_ALREADY_RECV, 0);
    }
    /// <summary>
    /// すでに招待を受け取ったキー
    /// </summary>
    /// <param name="val"></param>
    public static void SetFriendAlreadyReceived(int val)
    {
        PlayerPrefs.SetInt(FRIEND_ALREADY_RECV, val);
    }
    /// <summary>
    /// 残りの招待可能回数を返します。
    /// </summary>
    /// <returns></returns>
    public static int GetRestFriendInviteCount()
    {
        int cur = GetFriendInviteCount();
        // Gives the remaining count, floored at 0. With a limit of 5, 3 invites used gives 2, and
        // 7 used gives 0 rather than a negative number.
        if (Consts.INVITAION_LIMIT > cur)
        {
            return Consts.INVITAION_LIMIT - cur;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 回復時間制御用フラグ
    /// 動画２回回復用
    /// </summary>
    /// <returns></returns>
    public static string GetIntervalHealDate()
    {
        return PlayerPrefs.GetString(INTERVAL_HEAL_DATE);
    }
    /// <summary>
    /// 回復時間制御用フラグ
    /// 動画２回回復用
    /// </summary>
    /// <param name="date"></param>
    public static void SetIntervalHealDate(string date)
    {
        PlayerPrefs.SetString(INTERVAL_HEAL_DATE, date);
    }

    public static void SetWorldTotalScore(int score)
    {
        // This key is a literal rather than one of the constants above.
        PlayerPrefs.SetInt("WorldTotalScoreData", score);
    }

    public static int GetWorldTotalScore()
    {
        return PlayerPrefs.GetInt("WorldTotalScoreData",0);
    }

    public static int GetTotalScore(int index)
    {
        // An index that was never saved reads as 0.
        return PlayerPrefs.GetInt(TOTAL_SCORE + index, 0);
    }
    public static void SetTotalScore(int index,int score)
    {
        PlayerPrefs.SetInt(TOTAL_SCORE + index, score);
    }
    public static int GetTotalScoreKill(int index)
    {
        return PlayerPrefs.GetInt(TOTAL_SCORE_KILL + index, 0);
    }
    public static void SetTotalScoreKill(int index,int score)
    {
        PlayerPrefs.SetInt(TOTAL_SCORE_KILL + index, score);
    }
    public static int GetTotalScoreHeadShort(int index)
    {
        return PlayerPrefs.GetInt(TOTAL_SCORE_HEADSHORT + index, 0);
    }
    public static void SetTotalScoreHeadShort(int index, int score)
    {
        PlayerPrefs.SetInt(TOTAL_SCORE_HEADSHORT + index, score);
    }
    public static int GetTotalScoreComob(int index)
    {
        return PlayerPrefs.GetInt(TOTAL_SCORE_COMOB+ index, 0);
    }
    public static void SetTotalScoreComob(int index, int score)
    {
        PlayerPrefs.SetInt(TOTAL_SCORE_COMOB + index, score);
    }
    public static int GetTotalScoreShell(int index)
    {
        return PlayerPrefs.GetInt(TOTAL_SCORE_SHELL + index, 0);
    }
    public static void SetTotalScoreShell(int index, int score)
    {
        PlayerPrefs.SetInt(TOTAL_SCORE_SHELL + index, score);
    }
    public static int GetTotalScoreHit(int index)
    {
        return PlayerPrefs.GetInt(TOTAL_SCORE_HIT+ index, 0);
    }
    public static void SetTotalScoreHit(int index,int score)
    {

        PlayerPrefs.SetInt(TOTAL_SCORE_HIT + index, score);
    }

    /// <summary>
    /// Health totals are floats but use the same prefix-plus-index keys.
    /// </summary>
    public static float GetTotalHealth(int index)
    {
        return PlayerPrefs.GetFloat(TOTAL_SCORE_HEALTH+index, 0);
    }
    public static void SetTotalHealth(int index,float score)
    {

        PlayerPrefs.SetFloat(TOTAL_SCORE_HEALTH+index, score);
    }

    public static float GetTotalMaxHealth(int index)
    {
        return PlayerPrefs.GetFloat(TOTAL_SCORE_MAXHEALTH + index, 0);
    }
    public static void SetTotalMaxHealth(int index, float score)
    {

        PlayerPrefs.SetFloat(TOTAL_SCORE_MAXHEALTH + index, score);
    }
    public static bool GetTotalContinued(int index)
    {
        // Defaults to 1, so an index that was never saved reads as continued, unlike the other
        // flags here, which default to false.
        return PlayerPrefs.GetInt(TOTAL_CONTINUED+index, 1) == 1;
    }
    public static void SetTotalContinued(int index,bool continued)
    {
        PlayerPrefs.SetInt(TOTAL_CONTINUED+index, continued?1:0);
    }


    public static int[] GetAchievementStates()
    {
        // An empty or missing string means no states were saved.
        string val = PlayerPrefs.GetString(ACHIEVEMENT_STATES, string.Empty);
        if (!string.IsNullOrEmpty(val))
        {
            // Splits on commas and converts each part, so "0,1,2" gives {0,1,2}. Any part that is
            // not an int, including the empty part that ",," produces, throws FormatException. The
            // array length is whatever was saved, not the current achievement count.
            return val.Split(',').ToList().ConvertAll(s => Convert.ToInt32(s)).ToArray();
        }
        else {
            // With nothing saved, returns all zeros, sized to the achievement list held by that
            // singleton.
            int n=EL_Singleton<DataSetList<int,AchievementData>>.GetInstance().Count;
            return new int[n]; 
        }
    }
    public static void SetAchievementStates(int[] states)
    {
        // Reverses GetAchievementStates, so {0,1,2} becomes "0,1,2". An empty array stores an
        // empty string, which reads back as a fresh zero array.
        PlayerPrefs.SetString(ACHIEVEMENT_STATES, string.Join(",", states.ToList().ConvertAll(i => i.ToString()).ToArray()));
    }
    public static int GetAchievementNumbers(string con)
    {
        // The key is the prefix plus the condition string; it reads as 0 when never set.
        return PlayerPrefs.GetInt(ACHIEVEMENT_NUMBERS+con, 0);
    }
    public static void SetAchievementNumbers(string con,int number)
    {
        PlayerPrefs.SetInt(ACHIEVEMENT_NUMBERS + con,number);
    }

    public static int GetItem(string itemName)
    {
        // "Life" starts full (Consts.MAX_STAM) when never saved; every other item starts at 0.
        return PlayerPrefs.GetInt(ITEM_COUNT+itemName, 
            "Life".Equals(itemName)?Consts.MAX_STAM:0);


    }

    public static void SetItem(string itemName,int count)
    {
        PlayerPrefs.SetInt(ITEM_COUNT + itemName, count);
    }
    #endregion

    #region MonoBehaviour
    protected override void Initialize()
    {
             // Puts the first-run defaults in place when the singleton initializes.
             InitializeSaveData();
    }
#endregion

    #region 座機は更地
    /// <summary>
    /// データをファイルに書き出し
    /// </summary>
    public static void Save()
    {
        // Writes pending PlayerPrefs changes to storage.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 元からないセーブをさくせいする
    /// </summary>
    public static void Reset()
    {
        // DeleteAll also clears the initialized flag, so InitializeSaveData below rewrites the
        // defaults. Those defaults stay pending until the next Save, and the two in-memory daily
        // flags keep their current values.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();

        InitializeSaveData();
    }
    public static void InitializeSaveData()
    {
        // Runs only when the flag is not 1, so later calls keep the player's settings. Keys not
        // written here rely on their getters' defaults. The flag is set last, after all the
        // defaults.
        if (!GetSystemInitialized())
        {
            SetUseBGM(true);
            SetUseSE(true);
            SetUseVIBE(true);
            SetUseEffect(true);
            SetLatestClearedStage(-1);

            SetSystemInitialized(true);
        }


    }
    public static void DailyPresentReceived()
    {
        // Closes the slot both in memory and in PlayerPrefs; the change reaches storage only at a
        // later Save.
        sIsDailyPresentSlot = false;
        PlayerPrefs.SetInt(DAILY_PRESENT_SLOT, 0);
    }
    public static void LoadDailyPresentStatus()
    {
        // A slot that was never stored reads as 1, so it starts open.
        sIsDailyPresentSlot = (PlayerPrefs.GetInt(DAILY_PRESENT_SLOT, 1) == 1);

        DateTime boottime = Native.GetApplicationBootTime();
        // MinValue means no native boot time is available. In that case the enable flag just
        // follows IsNativeTimeReceived, and nothing is stored.
        if (boottime == DateTime.MinValue)
        {
            if (Native.IsNativeTimeReceived())
            {
                sIsDairyPresentEnable = true;
            }
            else
            {
                sIsDairyPresentEnable = false;
            }
        }
        else
        {
            var nativePastStr = PlayerPrefs.GetString(BOOT_SERVER_TIME, string.Empty);
            // When no boot time has been stored yet, the present is enabled, the time is stored in
            // round-trip format and the slot is reopened.
            if (nativePastStr.Equals(string.Empty))
            {
                sIsDairyPresentEnable = true;
                PlayerPrefs.SetString(BOOT_SERVER_TIME, boottime.ToString("o"));

                PlayerPrefs.SetInt(DAILY_PRESENT_SLOT, 1);
                sIsDailyPresentSlot = true;

            }
            else
            {
                // The time is written in the round-trip (ISO 8601) format, which Parse reads in any
                // culture; a time saved in the culture's own format still reads as before.
                var pastTime = DateTime.Parse(nativePastStr);
                // Compares day, month and year each on its own. A stored day 31 of month 1 and a
                // boot on day 1 of month 2 fail the day check but pass the month check, so the
                // present reopens and the stored time moves forward. A boot on the same day
                // changes nothing, so the enable flag keeps its earlier value.
                if (boottime.Day > pastTime.Day || boottime.Month > pastTime.Month || boottime.Year > pastTime.Year)
                {
                    sIsDairyPresentEnable = true;
                    PlayerPrefs.SetString(BOOT_SERVER_TIME, boottime.ToString("o"));

                    PlayerPrefs.SetInt(DAILY_PRESENT_SLOT, 1);
                    sIsDailyPresentSlot = true;
                }
            }
        }
        // Saves the results of whichever branch ran, including the slot value read above.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Uses the same new-day check as LoadDailyPresentStatus but keeps its own stored time, so the
    /// two checks do not affect each other.
    /// </summary>
    public static void ResetRankingScore()
    {
        DateTime boottime = Native.GetApplicationBootTime();
        var boottimeStr = PlayerPrefs.GetString(RANKING_BOOT_SERVER_TIME, string.Empty);
        if (boottime == DateTime.MinValue)
        {
            Native.IsNativeTimeReceived();
        }
        else
        {
            if (boottimeStr.Equals(string.Empty))
            {
                // Recording the first time only starts the tracking; the score is not reset.
                PlayerPrefs.SetString(RANKING_BOOT_SERVER_TIME, boottime.ToString("o"));
            }
            else
            {
                var pastTime = DateTime.Parse(boottimeStr);
                if (boottime.Day > pastTime.Day || boottime.Month > pastTime.Month || boottime.Year > pastTime.Year)
                {
                    PlayerPrefs.SetString(RANKING_BOOT_SERVER_TIME, boottime.ToString("o"));
                    // Goes through SaveAccessor.Player, which stays null until SaveAccessor's
                    // Start has run.
                    SaveAccessor.Player.SetRankingScore(0);
                }
            }
        }
        PlayerPrefs.Save();
    }
    #endregion

}
