/// <summary>
/// フレンド招待の結果をネイティブから受け取る
/// </summary>
public interface IFriendReceiver
{
	void InvitationSucceed(string val);
	/// <summary>
	/// The count arrives as a string; parse it before using it as a number.
	/// </summary>
	void InvitationOwnerSucceed(string count);
}
