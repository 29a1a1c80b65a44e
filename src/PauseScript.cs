/*
 * Pause menu actions. Pausing stops the object named "Background Music" and freezes time with
 * timeScale 0, and Resume reverses both. Restart and Maimmenu show the game-end interstitial
 * unless ads were removed, then load a scene and reset timeScale to 1 so the next scene does not
 * start frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseScript : MonoBehaviour {
/// <summary>
/// Static, so its value survives the scene loads done by Restart and Maimmenu.
/// </summary>
public static bool pauseaudio = false;
	public int test;
	public GameObject pausedialogue;
	public void pauseclicked(){
		pauseaudio = true;
		GameObject.Find ("Background Music").GetComponent<AudioSource> ().Stop ();
		pausedialogue.SetActive (true);
		Time.timeScale = 0;
	}
	public void Resume(){
		pauseaudio = false;
		GameObject.Find ("Background Music").GetComponent<AudioSource> ().Play ();
		pausedialogue.SetActive (false);
		Time.timeScale = 1;
		
	}
	public void Restart(){
	if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
		}
		SceneManager.LoadScene ("GamePlay");
		Time.timeScale = 1;
		pauseaudio = false;
		GameObject.Find ("Background Music").GetComponent<AudioSource> ().Play ();
		
	}
	public void Maimmenu(){
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.showAd (MoPubAds._interstitialOnGpEndId);
			MoPubAds.showBanner();
		}


		SceneManager.LoadScene ("MainMenu");
		Time.timeScale = 1;
	}

}
