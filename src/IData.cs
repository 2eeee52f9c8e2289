/// <summary>
/// DataSetList に格納するデータ。GetKey の値がキーになる
/// </summary>
public interface IData
{
	object GetKey();
}
