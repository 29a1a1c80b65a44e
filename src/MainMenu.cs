/*
 * Main menu scene. Awake sets up the top-left banner and preloads two interstitials, and Start
 * shows the banner and seeds UnlockedLevel with 1. The first Update of the app run signs in
 * through GP. Purchase results arrive through IAPPlugin's event, which is subscribed only while
 * the menu is enabled. The remove-ads product saves a flag that hides the remove-ads button and
 * suppresses the exit interstitial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {
	public GameObject exitDialog;
	public GameObject removeAds;

	/// <summary>
	/// Static, so sign-in happens once per app run, even when the menu scene is loaded again.
	/// </summary>
	public static bool firstTime = true;
	public GooglePlugin GP;

	public void OnSuccess (string SkuId) {
		if (SkuId == "dsts.removeads") {
			removeAds.SetActive(false);
			// Saved at once, so the flag persists even if the app closes straight after the
			// purchase.
			PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
			PlayerPrefs.Save ();
			MoPubAds.destroyBanner();
		}
	}

	void Awake() {
		MoPubAds.initBanner (MoPubAds._bannerAdUnitId,MoPubAdPosition.TopLeft);
		MoPubAds.loadAd (MoPubAds._interstitialOnStartId);
		MoPubAds.loadAd (MoPubAds._interstitialOnGpEndId);
	}

	void OnEnable () {
		IAPPlugin.onPurchaseSuccessfullEvent += OnSuccess;
	}

	void OnDisable () {
		IAPPlugin.onPurchaseSuccessfullEvent -= OnSuccess;
	}

	// Use this for initialization
	void Start () {
		MoPubAds.showBanner ();

		if (PlayerPrefs.GetInt ("UnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
		}
		GoogleAnalyticsV4.getInstance ().LogScreen ("MainMenu");
	}
	
	// Update is called once per frame
	void Update () {
		if (firstTime) {
			firstTime = false;
			GP.SignIn();
		}

		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 1 && removeAds.activeSelf) {
			removeAds.SetActive (false);
		}

		// Escape is also the Android back key. Unless ads were removed, it shows the start
		// interstitial, then opens the exit dialog, whose buttons call OnYes or OnNo.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
				MoPubAds.showAd (MoPubAds._interstitialOnStartId);
			}
			exitDialog.SetActive(true);
		}
	}

	public void OnPlayClicked () {
		SceneManager.LoadScene ("VehicleSelection");
	}

	public void OnMoreApps () {
		AGameUtils.moreAppsLink ();
	}

	public void OnYes () {
		Application.Quit ();
	}
	
	public void OnNo () {
		exitDialog.SetActive (false);
	}
}
