/*
 * Checks when the scene offers ads: a Unity video ad two seconds after the scene starts, on the
 * first start and every third one after it, and AdMob being set up at the same point and showing
 * an interstitial on request.
 */
using System.Collections.Generic;
using System.Reflection;
using Xunit;

public class AdTests : SceneTest
{
	[Fact]
	public void VideoAdIsOfferedOnTheFirstStartAndEveryThirdAfter()
	{
		// The private static videoaddcc field is zeroed so that starts made by earlier tests in
		// the same process do not change which starts offer the ad.
		typeof(BCSceneManager).GetField("videoaddcc", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		Returning(0);
		var offered = new List<int>();
		for (int start = 1; start <= 7; start++)
		{
			// Only the log written since this start is searched, so an ad from an earlier start is
			// not counted again.
			int before = Log.ToString().Length;
			Start(1.9f);
			Assert.DoesNotContain("Advertisement.Show", Log.ToString().Substring(before));
			Run("wait 0.2");
			if (Log.ToString().Substring(before).Contains("Advertisement.Show")) offered.Add(start);
		}
		Assert.Equal(new[] { 1, 4, 7 }, offered);
	}

	[Fact]
	public void AdMobIsInitedTwoSecondsAfterEnableAndShowsOnRequest()
	{
		Returning(0);
		Start(1.9f);
		Assert.DoesNotContain("AdMob.init", Log.ToString());
		Run("wait 0.2");
		Assert.Contains("AdMob.init pub-XXXXXXXXXXXXXXXX", Log.ToString());
		Assert.Contains("AdMob.setTestDevices TEST_DEVICE_ID", Log.ToString());
		Run("call ingacvs RequestAds", "call ingacvs DisplayAds");
		Assert.Contains("AdMob.requestInterstital ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", Log.ToString());
		Assert.Contains("AdMob.displayInterstital", Log.ToString());
	}
}
