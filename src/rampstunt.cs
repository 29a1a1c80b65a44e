/*
 * Reacts to ramp and finish triggers. Entering a rampenter trigger slows time to 0.3 and a
 * rampexit trigger restores 1; each flag blocks repeats until the other ramp trigger is hit. A
 * GameComplete trigger records LevelComplete once and loads GameOver after one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class rampstunt : MonoBehaviour {
	public static bool stunt =false;
	public bool trigger1;
	public bool trigger2;
	public bool trigger3;
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter (Collider other){
		if(other.CompareTag("rampenter") && !trigger1){
			Debug.Log("rampstunt");
			stunt = true;
			Time.timeScale = 0.3f;
			trigger1 = true;
			trigger2 = false;
		}else if(other.CompareTag("rampexit") && !trigger2){
			Debug.Log("rampexit");
			Time.timeScale = 1f;
			stunt = true;
			trigger2 = true;
			trigger1 = false;
		}else if(other.CompareTag("GameComplete") && !trigger3){
			PlayerPrefs.SetString ("GameOver", "LevelComplete");
			StartCoroutine (gamecomplete (1f));
			trigger3 = true;
		}
	}

	IEnumerator gamecomplete (float wait) {
		yield return new WaitForSeconds (wait);
		SceneManager.LoadScene ("GameOver");
	}

}
