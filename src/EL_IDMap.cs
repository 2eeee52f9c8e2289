using System;
using System.Collections.Generic;

public class EL_IDMap<T_ID, T_VALUE> : Dictionary<T_ID, T_VALUE>
    where T_ID : IComparable
    where T_VALUE : EL_IDMapValue<T_ID>
{
    private readonly T_ID mInvalidID;

    /// <summary>
    /// コンストラクタ
    /// [引数] T_VALUE[]：元となる配列
    ///        T_ID：元となる配列内にある「無効値」
    /// </summary>
    public EL_IDMap(T_VALUE[] iArray, T_ID iInvalidID)
    {
        mInvalidID = iInvalidID;
        for (int i = 0; i < iArray.Length; ++i)
        {
            T_ID key = iArray[i].GetID();
            if (key.CompareTo(mInvalidID) == 0)
            {
                continue;
            }
            if (ContainsKey(key))
            {
#if DEBUG
                UTILITY.DEBUG_LOG("Warning: 重複したIDが存在します。");
#endif // #if DEBUG
                continue;
            }
            Add(key, iArray[i]);
        }
    }

    public T_VALUE Get(T_ID iID)
    {
        T_VALUE value;
        if (TryGetValue(iID, out value) == false)
        {
#if DEBUG
            UTILITY.DEBUG_LOG("Warning: 無効なIDが指定されました。");
#endif // #if DEBUG
            value = default(T_VALUE);
        }
        return value;
    }
}
