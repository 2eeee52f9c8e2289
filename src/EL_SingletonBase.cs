using UnityEngine;

// シングルトンのベースクラス
// といっても、あるのはコンストラクタだけで、あとはスクリプトを継承する
// クラスに実装しなければならない。
// パブリックインスタンスにアクセスするメソッドも、各クラスで実装する
// ーー＞実装部分は、ほとんどコピペ

public abstract class EL_SingletonBase : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Protected so that only subclasses can be constructed; each subclass keeps its own instance
    /// and accessor.
    /// </summary>
    protected EL_SingletonBase()
    {
    }
}
