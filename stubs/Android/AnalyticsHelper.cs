// Stand-in for the app's Android Java side (AnalyticsHelper: page-view tracking, logged only).
using UnityEngine;

namespace AndroidSide
{
	public static class AnalyticsHelper
	{
		public static void trackPageView(string page)
		{
			Debug.Log("[android] AnalyticsHelper.trackPageView " + page);
		}
	}
}
