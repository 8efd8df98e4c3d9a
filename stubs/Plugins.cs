// Stand-ins for the game's plug-ins and services: Unity Ads (UnityEngine.Advertisements), the AdMob interstitial
// plug-in, the Google Analytics plug-in and the in-app billing plug-in (iPaymnetManager). Each logs every call it
// gets. No ad is shown, nothing is sent, and the billing one answers unpaid: it is never inited and credits nothing.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady() { Debug.Log("Advertisement.IsReady"); return true; }
		public static void Show() => Debug.Log("Advertisement.Show");
	}
}

public static class AdMob
{
	public static void init(string publisherId, string testDevice) => Debug.Log("AdMob.init " + publisherId);
	public static void setTestDevices(string[] devices) => Debug.Log("AdMob.setTestDevices " + string.Join(",", devices));
	public static void requestInterstital(string unitId, string testDevice) => Debug.Log("AdMob.requestInterstital " + unitId);
	public static void displayInterstital() => Debug.Log("AdMob.displayInterstital");
}

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;
	void Awake() { instance = this; }
	public void LogScreen(string title) => Debug.Log("GoogleAnalytics.LogScreen " + title);
}

public static class iPaymnetManager
{
	/// <summary>False: the store is never inited here. Only a test's own call may set it.</summary>
	public static bool isInited;
	public static void purchase(string productId) => Debug.Log("iPaymnetManager.purchase " + productId + ": unpaid");
}
