/// <summary>
/// URLスキームの受信を確認・保存する
/// </summary>
public interface IUrlSchemeReceiver
{
	void CheckUrlSchemeReward();
	void SetUrlSchemeReceived(bool flag);
}
