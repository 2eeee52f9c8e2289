/// <summary>
/// ダイアログの種類（OK: OKボタン / YESNO: はい・いいえ）
/// </summary>
public enum EX2D_DialogType
{
	OK,
	YESNO
}
