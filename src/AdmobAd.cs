using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

/// <summary>
/// AdMob ad.
/// </summary>
public class AdmobAd : MonoBehaviour {
	/// <summary>
	/// The state of the watch video.
	/// </summary>
	static int watchstate = 0;
	/// <summary>
	/// Resets the video guard and defers AdMob setup each time the object is enabled.
	/// </summary>
	void OnEnable ()
	{
		watchstate = 0;
		StartCoroutine (WantAddver ());
	}
	/// <summary>
	/// Requests the ads.
	/// </summary>
	public void RequestAds() {
		AdMob.requestInterstital("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", string.Empty);
	}
	/// <summary>
	/// Displays the ads.
	/// </summary>
	public void DisplayAds() {
		AdMob.displayInterstital();
	}
	
	private IEnumerator WantAddver()
	{
		// Init runs two seconds after enable; requesting an interstitial before that runs ahead of
		// init.
		yield return new WaitForSeconds (2f);
		AdMob.init("pub-XXXXXXXXXXXXXXXX", string.Empty);
		AdMob.setTestDevices(new string[] { "TEST_DEVICE_ID" });
	}

	private void RequestVideo()
	{
	}

	private void WatchVideo()
	{
		// The static flag lets only one video show per enable, across all instances; while no ad is
		// ready it stays clear, so a later call can still show one.
		if (watchstate == 0) {
			if (Advertisement.IsReady ()) {
				watchstate = 1;
				Advertisement.Show ();
				StartCoroutine (GoAfetrWatch ());
			}
		}
	}

	private IEnumerator GoAfetrWatch()
	{
		// BCContinue goes to this object's own components after a short pause, whether or not the
		// video was watched to the end.
		yield return new WaitForSeconds (0.4f);
		SendMessage ("BCContinue");
	}
}
