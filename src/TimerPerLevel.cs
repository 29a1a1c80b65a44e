/*
 * Per-level countdown. Start picks the time limit and skybox from LevelID; levels 7, 10, 12 and 14
 * use the second skybox and half light intensity. Update counts down while GamePlay.timer is set
 * and writes mm:ss to the text. Once time falls below 0.5, it records TimesUp and loads the
 * GameOver scene. The static time field holds the remaining seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimerPerLevel : MonoBehaviour {

    private float TimerForMinutes;
	private float TimerForSeconds;
	public Material[] Skybox;
	public static float time ;
	public float totaltime;
	private float remaining;
	public GameObject Light;
	public Text TimerMinutesText;
    private int LevelID;

    void Awake () {
		// Full intensity is set first, so only the levels that lower it in Start run at 0.5.
		Light.GetComponent<Light> ().intensity = 1.0f;
	}

    void Start(){
        LevelID = PlayerPrefs.GetInt ("LevelID");
		// A LevelID outside 1 to 14 matches no branch. Then time keeps its previous static value,
		// totaltime is not set, and the skybox is unchanged.
		if (LevelID == 1) {
			time = 60;
			totaltime = time;
			RenderSettings.skybox = Skybox[0];
		} else if (LevelID == 2) {
			time = 120;
			totaltime = time;
			RenderSettings.skybox = Skybox[0];
		} else if (LevelID == 3) {
			time = 30;
			totaltime = time;
			RenderSettings.skybox = Skybox[0];
		} else if (LevelID == 4) {
			time = 120;
			totaltime = time;
			RenderSettings.skybox = Skybox[0];
		} else if (LevelID == 5) {
			time = 60;
			totaltime = time;
			RenderSettings.skybox = Skybox[0];
		} else if (LevelID == 6) {
			time = 30;
			totaltime = time;
			RenderSettings.skybox = Skybox[0];
		} else if (LevelID == 7) {
			time = 120;
			totaltime = time;
			RenderSettings.skybox = Skybox[1];
			Light.GetComponent<Light> ().intensity = 0.5f;
		} else if (LevelID == 8) {
			time = 120;
			totaltime = time;
			RenderSettings.skybox = Skybox[0];
		} else if (LevelID == 9) {
			time = 60;
			totaltime = time;
			RenderSettings.skybox = Skybox[0];
		} else if (LevelID == 10) {
			time = 120;
			totaltime = time;
			RenderSettings.skybox = Skybox[1];
			Light.GetComponent<Light> ().intensity = 0.5f;
		} else if (LevelID == 11) {
			time = 30;
			totaltime = time;
			RenderSettings.skybox = Skybox[0];
		} else if (LevelID == 12) {
			time = 120;
			totaltime = time;
			RenderSettings.skybox = Skybox[1];
			Light.GetComponent<Light> ().intensity = 0.5f;
		} else if (LevelID == 13) {
			time = 120;
			totaltime = time;
			RenderSettings.skybox = Skybox[0];
		} else if (LevelID == 14) {
			time = 120;
			totaltime = time;
			RenderSettings.skybox = Skybox[1];
			Light.GetComponent<Light> ().intensity = 0.5f;
		}
    }// end of Start
	
    void Update () {

		// When the timer flag is off and time is at least 0.5, the clock simply holds. Once time
		// is under 0.5, GameOver runs and the flag is cleared.
		if(time > 0.4f && GamePlay.timer){
            
			time -= Time.deltaTime;
            print(time * 100f);
			// For example, time 125.7 gives minutes floor(2.095) = 2 and seconds floor(5.7) = 5,
			// shown as 02:05.
			TimerForMinutes = Mathf.Floor (time / 60.0f);
			TimerForSeconds = Mathf.Floor (time % 60);
			TimerMinutesText.text = TimerForMinutes.ToString("00")+":"+TimerForSeconds.ToString ("00");
		} else if(time < 0.5) {
    		GameOver();
			GamePlay.timer = false;

		}
		
	}// end of Updates

    public void GameOver() {
			PlayerPrefs.SetString("GameOver", "TimesUp");
			Application.LoadLevel("GameOver");
		
	}
    
	
} // end of Class
