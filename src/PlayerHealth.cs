/*
 * Ends the level on entering any trigger whose tag is not in the harmless list. It shrinks the
 * health bar's x scale by 0.1, hides the first three children of the object named GUI, records
 * LevelFail, and loads GameOver after one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour {
public GameObject Slider;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	}
	public void OnTriggerEnter(Collider other){
		if(!other.CompareTag("Surface") && !other.CompareTag("PickPoint") && !other.CompareTag("CheckPoint") 
			&& !other.CompareTag("rampenter") && !other.CompareTag("rampexit") && !other.CompareTag("traffic") && !other.CompareTag("Parking")  && !other.CompareTag("GameComplete")){
			Debug.Log(other.tag);
			// Clamp01 keeps the scale within 0 to 1; for example, 0.05 becomes 0 rather than
			// -0.05.
			Slider.transform.localScale = new Vector3(Mathf.Clamp01(Slider.transform.localScale.x-0.1f),Slider.transform.localScale.y,Slider.transform.localScale.z);
			for(int i =0;i<3;i++){
				GameObject.Find("GUI").transform.GetChild(i).gameObject.SetActive(false);
			}

			PlayerPrefs.SetString ("GameOver", "LevelFail");
			StartCoroutine (gameover (1f));
		}
	}
	IEnumerator gameover (float wait) {
		yield return new WaitForSeconds (wait);
		SceneManager.LoadScene ("GameOver");
	}
}
