// Stand-in for the AdMob Android ad plug-in: no ads are served here; each call prints one line.
using System;

public enum AdMobAndroidAd { smartBanner }
public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
	static bool mInterstitialReady;

	public static void init (string _unitId) => Console.WriteLine ("AdMob init " + _unitId);
	public static void createBanner (AdMobAndroidAd _type, AdMobAdPlacement _placement) => Console.WriteLine ($"AdMob createBanner {_type} {_placement}");
	public static void hideBanner (bool _hide) => Console.WriteLine ("AdMob hideBanner " + _hide);
	public static void refreshAd () => Console.WriteLine ("AdMob refreshAd");

	/// <summary>
	/// Marks an ad ready at once, whereas the plug-in reports ready only after an ad has loaded.
	/// </summary>
	public static void requestInterstital (string _unitId)
	{
		mInterstitialReady = true;
		Console.WriteLine ("AdMob requestInterstital " + _unitId);
	}

	public static bool isInterstitalReady ()
	{
		Console.WriteLine ("AdMob isInterstitalReady " + mInterstitialReady);
		return mInterstitialReady;
	}

	public static void displayInterstital ()
	{
		mInterstitialReady = false;
		Console.WriteLine ("AdMob displayInterstital");
	}
}
