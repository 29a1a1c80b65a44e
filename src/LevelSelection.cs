/*
 * Level picker scene. Start replaces a missing or zero LevelID with 1. Each level button stores
 * its own name as the LevelID. OnSelect loads GamePlay asynchronously only when that ID is within
 * UnlockedLevel, and otherwise shows the locked panel. Update keeps the rewarded-video button
 * visible while UnlockedLevel is 13 or below.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public GameObject loadingImage;
	public GameObject loadingBar;
	public GameObject locked;
	AsyncOperation async;
	public GameObject ShowVideoButton;



     void Awake() {

}

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("LevelID") == 0) {
			PlayerPrefs.SetInt ("LevelID", 1);
		}

		GoogleAnalyticsV4.getInstance ().LogScreen ("LevelSelection");
		
	}
	
	void SetDefaultLevel () {
	}


	// Update is called once per frame
	public void Update () {


		if (PlayerPrefs.GetInt("UnlockedLevel") <= 13) {
			ShowVideoButton.SetActive (true);
		} else {
			ShowVideoButton.SetActive (false);
		}
	}


	public void SelectLevel(Button button) {
		// Button names must be plain integers such as "7"; int.Parse throws on anything else, and
		// LevelID then keeps its old value.
		PlayerPrefs.SetInt ("LevelID", int.Parse (button.name));
	}


	public void okBtnClicked(){
		locked.SetActive (false);
	}

	public void OnBack () {
		SceneManager.LoadScene ("VehicleSelection");
	}

	public void OnSelect () {
		// For example, LevelID 5 with UnlockedLevel 4 shows the locked panel, while LevelID 4
		// starts loading.
		if (PlayerPrefs.GetInt ("LevelID") <= PlayerPrefs.GetInt ("UnlockedLevel")) {
			loadingImage.SetActive (true);
			StartCoroutine (LoadScene ());
		} else {
			locked.SetActive (true);
		}
	}
	
	IEnumerator LoadScene() {
		async = SceneManager.LoadSceneAsync("GamePlay");
		while (!async.isDone){
			// The bar is optional; when it is unset, the coroutine still waits for the load to
			// finish.
			if(loadingBar){
				loadingBar.GetComponent<Image>().fillAmount = async.progress;
			}
			yield return null;
		}
	}
}
