// Stand-in for the app's Android Java side (KumaApiHelper: user key, friend invites, ranking dialogs, messages).
using System;
using UnityEngine;

namespace AndroidSide
{
	/// <summary>
	/// Logs each call as one line. The per-install user key is kept in PlayerPrefs; the invite code
	/// is made from it. The dialogs open prompts of NativeDialogs whose answers go to the menu that
	/// asked: Menu_Result or Menu_Ranking for the ranking, Menu_Friend for invites.
	/// </summary>
	public static class KumaApiHelper
	{
		private const string USER_KEY = "AndroidUserKey";

		private static void Log(string call)
		{
			Debug.Log("[android] KumaApiHelper." + call);
		}

		public static void getUniqueIdOnUnity() { Log("getUniqueIdOnUnity"); }
		public static void LoadingStart() { Log("LoadingStart"); }
		public static void LoadingStop() { Log("LoadingStop"); }

		public static string getUniqueIdString()
		{
			Log("getUniqueIdString");
			return UserKey();
		}

		private static string UserKey()
		{
			string key = PlayerPrefs.GetString(USER_KEY, string.Empty);
			if (key.Length == 0)
			{
				key = Guid.NewGuid().ToString("N");
				PlayerPrefs.SetString(USER_KEY, key);
				PlayerPrefs.Save();
			}
			return key;
		}

		private static string InviteCode()
		{
			return UserKey().Substring(0, 8).ToUpperInvariant();
		}

		public static string RequestInviteCreate()
		{
			Log("RequestInviteCreate");
			NativeDialogs.Message("your invite code is " + InviteCode());
			return InviteCode();
		}

		/// <summary>
		/// A friend's code, once per install and not one's own, is accepted.
		/// </summary>
		public static void StartInviteInput()
		{
			Log("StartInviteInput");
			Action<string> succeed = NativeDialogs.SendTo(GUIManager.GetMenu<Menu_Friend>().gameObject, "InvitationSucceed", true);
			NativeDialogs.Open("invite code input: type a friend's invite code (or cancel)", delegate(string code)
			{
				if (code.ToUpperInvariant() == InviteCode() || PrefsAccessor.GetFriendCodeUsed())
					NativeDialogs.Message("the invite code cannot be used");
				else
					succeed(code);
			});
		}

		/// <summary>
		/// The server's count of friends who used this install's code is asked for as a prompt.
		/// </summary>
		public static void CheckInviteOwnerStatus()
		{
			Log("CheckInviteOwnerStatus");
			Action<string> succeed = NativeDialogs.SendTo(GUIManager.GetMenu<Menu_Friend>().gameObject, "InvitationOwnerSucceed", true);
			NativeDialogs.Open("invite check: how many friends used your code " + InviteCode() + "? (a number, or cancel)", delegate(string count)
			{
				int n;
				if (int.TryParse(count, out n))
					succeed(n.ToString());
			});
		}

		public static void ShowRankingInputDialog()
		{
			Log("ShowRankingInputDialog");
			NativeDialogs.Open("ranking name input: type your name for the ranking (or cancel)", NativeDialogs.SendTo(RankingReceiver(), "SendScoreAndCreateUser", true));
		}

		public static void ShowRankingDialog()
		{
			Log("ShowRankingDialog");
			NativeDialogs.Open("ranking send: send your score to the ranking? (yes, or cancel)", NativeDialogs.SendTo(RankingReceiver(), "SendScore", false));
		}

		/// <summary>
		/// The result screen when it is the one in use, else the ranking screen.
		/// </summary>
		private static GameObject RankingReceiver()
		{
			Menu_Result result = GUIManager.GetMenu<Menu_Result>();
			if (result != null && result.ControllerEnabled)
				return result.gameObject;
			return GUIManager.GetMenu<Menu_Ranking>().gameObject;
		}

		public static void ShowMessage(string title, string message, string positiveButtonCaption)
		{
			Log("ShowMessage " + title);
			NativeDialogs.Message(title + ": " + message);
		}

		public static void ShowErrorMessage(string errorType)
		{
			Log("ShowErrorMessage " + errorType);
			NativeDialogs.Message("ranking error " + errorType);
		}
	}
}
