// Stand-in for the app's Android Java side (AppHelper: review and site links, screen lock, flags, boot time).
using System;
using UnityEngine;

namespace AndroidSide
{
	/// <summary>
	/// Logs each call as one line and keeps the state the calls imply.
	/// </summary>
	public static class AppHelper
	{
		private static readonly DateTime sBootTime = DateTime.Now;
		private static string sScreenLockMode = "true";
		private static int sInterstitialRewardEnable;

		private static void Log(string call)
		{
			Debug.Log("[android] AppHelper." + call);
		}

		public static void goReview() { Log("goReview"); }
		public static void goDeveloperSite() { Log("goDeveloperSite"); }
		public static void quit() { Log("quit"); }
		public static void agecheck() { Log("agecheck"); }
		public static void setShopMode(bool flag) { Log("setShopMode " + flag); }
		public static int getSoundResume() { Log("getSoundResume"); return 0; }
		public static int isAdsRemoved() { Log("isAdsRemoved"); return 0; }
		public static int isDailyPresentEnable() { Log("isDailyPresentEnable"); return 1; }

		public static string getScreenLockMode()
		{
			Log("getScreenLockMode");
			return sScreenLockMode;
		}

		public static void setScreenLockMode(string mode)
		{
			Log("setScreenLockMode " + mode);
			sScreenLockMode = mode;
		}

		public static string getApplicationBootTime()
		{
			Log("getApplicationBootTime");
			return sBootTime.ToString("yyyy-MM-dd HH:mm:ss");
		}

		public static int getInterstitialRewardEnable()
		{
			Log("getInterstitialRewardEnable");
			return sInterstitialRewardEnable;
		}

		public static void setInterstitialRewardEnable(int flag)
		{
			Log("setInterstitialRewardEnable " + flag);
			sInterstitialRewardEnable = flag;
		}
	}
}
