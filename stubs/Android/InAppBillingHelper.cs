// Stand-in for the app's Android Java side (InAppBillingHelper: the store, which never takes payment here).
using UnityEngine;

namespace AndroidSide
{
	/// <summary>
	/// A purchase request is logged and left unpaid: no result ever reaches ItemShop.buyItem.
	/// </summary>
	public static class InAppBillingHelper
	{
		public static void requestMarket(int index)
		{
			Debug.Log("[android] InAppBillingHelper.requestMarket " + index + " (unpaid, nothing granted)");
		}
	}
}
