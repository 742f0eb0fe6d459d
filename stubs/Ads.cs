// Stand-ins for the ad SDKs that src calls: Unity Ads (UnityEngine.Advertisements), Heyzap and
// AdColony. No ad service is reached: an ad is ready while AdStandIn.Loaded is set (by the host's
// `ad on` or a test), and showing one plays it through at once and fires the SDK's callbacks.
using System;

public static class AdStandIn
{
	/// <summary>Whether the ad networks have an ad loaded; none by default.</summary>
	public static bool Loaded;

	/// <summary>How many ads have been shown, over all networks.</summary>
	public static int Shown;

	internal static bool Play()
	{
		if (!Loaded) return false;
		Shown++;
		UnityEngine.Debug.Log("Ad shown");
		return true;
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string appId, bool testMode) { }
		public static bool IsReady() { return AdStandIn.Loaded; }
		public static void Show() { AdStandIn.Play(); }
	}
}

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int options) { }
}

public static class HZIncentivizedAd
{
	public static void fetch() { }
	public static bool isAvailable() { return AdStandIn.Loaded; }
	public static bool isAvailable(string tag) { return AdStandIn.Loaded; }
	public static void show() { AdStandIn.Play(); }
}

public static class AdColony
{
	public delegate void VideoFinishedDelegate(bool ad_was_shown);

	public static VideoFinishedDelegate OnVideoFinished;

	public static void Configure(string appVersion, string appId, params string[] zoneIds) { }
	public static bool IsVideoAvailable(string zoneId) { return AdStandIn.Loaded; }

	public static void ShowVideoAd(string zoneId)
	{
		if (AdStandIn.Play() && OnVideoFinished != null) OnVideoFinished(true);
	}
}

public enum ADCVideoZoneType { }
