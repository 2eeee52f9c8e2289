/// <summary>
/// EL_IDMap に格納する値。GetID の値がキーになる
/// </summary>
public interface EL_IDMapValue<T_ID>
{
	T_ID GetID();
}
