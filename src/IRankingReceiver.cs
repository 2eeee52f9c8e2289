/// <summary>
/// ランキング送信の指示をネイティブから受け取る
/// </summary>
public interface IRankingReceiver
{
	void SendScoreAndCreateUser(string userName);
	void SendScore();
}
