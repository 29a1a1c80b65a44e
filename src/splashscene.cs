/*
 * Shows the splash scene for two seconds of scaled time, then loads the MainMenu scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class splashscene : MonoBehaviour {
  
  
  void Start(){
  
	StartCoroutine (delay (2f));
  
  }
  
  
  IEnumerator delay(float wait)
   {
  yield return (new WaitForSeconds (wait));
        SceneManager.LoadScene ("MainMenu");
   }
}
