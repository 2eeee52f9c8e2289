/*
 * Holds one instance per derived type. The first to wake runs Initialize, survives scene loads and
 * is returned by GetInstance, which gives null before then. Later copies destroy their GameObject.
 */
using UnityEngine;

public abstract class EL_Singleton<T> : MonoBehaviour
    where T : EL_Singleton<T>
{
    protected static T sInstance;

    protected EL_Singleton()
    {
    }

    public static T GetInstance()
    {
        return sInstance;
    }

    static EL_Singleton()
    {
    }

    protected virtual void Initialize()
    {
    }

    private void Awake()
    {
        if (sInstance != null && sInstance != this as T)
        {
            Destroy(this.gameObject);
            return;
        }

        this.Initialize();
        DontDestroyOnLoad(this.gameObject);
        sInstance = this as T;
    }
}
