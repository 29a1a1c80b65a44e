/*
 * Fails the level when the Player, after having stayed inside this trigger, leaves it. It records
 * LevelFail, hides the first three children of GUI, and loads GameOver after one second. The ended
 * flag makes this happen only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class followcar : MonoBehaviour {
   
	bool follow;
	bool ended;
	
    void OnTriggerStay (Collider col) {
        if(col.CompareTag ("Player")&& !follow){
        Debug.Log("into tag");
            follow =true;
        }
    }// end of OnTriggerStay
    
    void OnTriggerExit (Collider col) {
        if(col.CompareTag ("Player") && follow && !ended){
			PlayerPrefs.SetString ("GameOver", "LevelFail");
			for(int i =0;i<3;i++){
				GameObject.Find("GUI").transform.GetChild(i).gameObject.SetActive(false);
			}
			StartCoroutine (waitforsec (1f));
			Debug.Log("trigger exit");
			
			ended = true;
			}
    }// end of OnTriggerExit

	IEnumerator waitforsec(float wait) {
		yield return new WaitForSeconds(wait);
		SceneManager.LoadScene ("GameOver");
	}
    
}// end of Class
