// Stand-ins for the outside services that the game calls: the ad networks (MoPub, Heyzap),
// analytics, sign-in, billing and the store link. Not those services: none reaches a network, and
// each call is only noted in ServiceLog, as the service would be asked.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ServiceLog {
	public static readonly List<string> calls = new List<string> ();

	public static void Say (string call) {
		calls.Add (call);
		Debug.Log ("stand-in: " + call);
	}
}

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds {
	// The pref key of the remove-ads flag; the ad unit ids are placeholders.
	public const string _RemoveAdPrefs = "RemoveAds";
	public const string _bannerAdUnitId = "banner-unit";
	public const string _interstitialOnStartId = "start-interstitial-unit";
	public const string _interstitialOnGpEndId = "end-interstitial-unit";
	public const string _HeyZappVideoRewardId = "reward-video-unit";

	public static void initBanner (string adUnitId, MoPubAdPosition position) {
		ServiceLog.Say ("initBanner " + adUnitId + " " + position);
	}

	public static void showBanner () {
		ServiceLog.Say ("showBanner");
	}

	public static void destroyBanner () {
		ServiceLog.Say ("destroyBanner");
	}

	public static void loadAd (string adUnitId) {
		ServiceLog.Say ("loadAd " + adUnitId);
	}

	public static void showAd (string adUnitId) {
		ServiceLog.Say ("showAd " + adUnitId);
	}

	public static void initializeRewardVideo (string adUnitId) {
		ServiceLog.Say ("initializeRewardVideo " + adUnitId);
	}

	// A requested video is at once available.
	public static void requestRewardVideo (string adUnitId) {
		ServiceLog.Say ("requestRewardVideo " + adUnitId);
		Heyzap.HZIncentivizedAd.Tell ("available");
	}

	// The video is watched to its end.
	public static void showRewardVideo (string adUnitId) {
		ServiceLog.Say ("showRewardVideo " + adUnitId);
		Heyzap.HZIncentivizedAd.Tell ("show", "incentivized_result_complete", "hide");
	}
}

namespace Heyzap {
	public static class HeyzapAds {
		public static void ShowDebugLogs () {
			ServiceLog.Say ("ShowDebugLogs");
		}
	}

	public static class HZIncentivizedAd {
		static Action<string, string> listener;

		public static void SetDisplayListener (Action<string, string> displayListener) {
			listener = displayListener;
		}

		internal static void Tell (params string[] adStates) {
			foreach (var state in adStates) {
				if (listener != null) {
					listener (state, "");
				}
			}
		}
	}
}

public class GoogleAnalyticsV4 {
	static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4 ();

	public static GoogleAnalyticsV4 getInstance () {
		return instance;
	}

	public void LogScreen (string title) {
		ServiceLog.Say ("LogScreen " + title);
	}
}

// Sign-in is asked, and nobody is signed in.
public class GooglePlugin : MonoBehaviour {
	public void SignIn () {
		ServiceLog.Say ("SignIn");
	}
}

public static class IAPPlugin {
	// Purchases answer unpaid, so nothing here raises this; only a test's own call does.
	public static Action<string> onPurchaseSuccessfullEvent;
}

public static class AGameUtils {
	public static void moreAppsLink () {
		Application.OpenURL ("https://example.invalid/more-apps");
	}
}
