/*
 * Rewarded-video flow. Start hides the video button, initializes the reward unit and requests a
 * video. The Heyzap display listener logs each ad state, shows the button through onLoaded once an
 * ad is available, and calls onComplete after a completed view, which unlocks one more level.
 * ShowVideo plays the requested video.
 */
using UnityEngine;
using System;

public class RewardedVideoManager : MonoBehaviour {

	public GameObject ShowVideoButton;
	public LockHandler LH;

	// Use this for initialization
	void Start () {
		Debug.Log ("Rewarded video test start called");
		ShowVideoButton.SetActive (false);
		InitalizeVideo ();
		LoadVideo ();
	}

	/// <summary>
	/// Initalizes the Video
	/// </summary>
	public void InitalizeVideo () {
		MoPubAds.initializeRewardVideo (MoPubAds._HeyZappVideoRewardId);

	
		
		
		Heyzap.HeyzapAds.ShowDebugLogs ();
		// States are compared one string at a time. States that are not listed are ignored, and an
		// incomplete view only logs, so it grants nothing.
		Heyzap.HZIncentivizedAd.SetDisplayListener(delegate(string adState, string adTag)

		                                           {

			if (adState.Equals("show"))
				Debug.Log("*** Unity ***  Heyzap Showed *** ");

			if (adState.Equals("hide"))
				Debug.Log("*** Unity ***  Heyzap Hide *** ");
			
			if (adState.Equals("failed"))
				Debug.Log("*** Unity ***  Heyzap Fail to Show *** ");
			
			if (adState.Equals("available"))
			{
				Debug.Log("*** Unity ***  Heyzap Ad Available *** ");
				onLoaded();
			}
			if (adState.Equals("fetch_failed"))
				Debug.Log("*** Unity ***  Heyzap Ad Fetching Failed *** ");
			
			if (adState.Equals("audio_starting"))
				Debug.Log("*** Unity ***  Heyzap Audio Starting *** ");
			
			if (adState.Equals("audio_finished"))
				Debug.Log("*** Unity ***  Heyzap Audio Finished *** ");
			
			if (adState.Equals("incentivized_result_complete"))
			{
				Debug.Log("*** Unity ***  Heyzap Incentivised Result Complete  *** ");
				onComplete();
			}
			
			if (adState.Equals("incentivized_result_incomplete"))
				Debug.Log("*** Unity ***  Heyzap Incentivised Result In-Complete  *** ");

				
		});


	}
	
	/// <summary>
	///  Requests a rewarded video
	/// </summary>
	public void LoadVideo () {
		Debug.Log ("Load Rewarded video called");
		MoPubAds.requestRewardVideo (MoPubAds._HeyZappVideoRewardId);
	}

	/// <summary>
	/// Shows the Video
	/// </summary>
	public void ShowVideo () {
		
		Debug.Log ("Show Video called");

		MoPubAds.showRewardVideo (MoPubAds._HeyZappVideoRewardId);
	}

	/// <summary>
	/// Failed to load
	/// </summary>
	public void Fail () {

	}

	/// <summary>
	/// Failed to show
	/// </summary>
	public void Failtoshow () {
	}



	/// <summary>
	/// Success
	/// </summary>
	public void onComplete() {
		// Reads with a default of 0, so an unset value becomes 1; for example, 3 becomes 4. Each
		// completed view adds one level, with no upper bound here.
		PlayerPrefs.SetInt("UnlockedLevel",PlayerPrefs.GetInt("UnlockedLevel",0)+1);
	}

	void onLoaded(){
		Debug.Log ("Rewarded video loaded");
		// This is the same cap of 13 that LevelSelection uses. Once UnlockedLevel reaches 14, the
		// button stays hidden even when an ad is ready.
		if (PlayerPrefs.GetInt ("UnlockedLevel") <= 13) {
			ShowVideoButton.SetActive (true);
		} else {
			ShowVideoButton.SetActive (false);
		}
	}
}
