/*
 * Parking check. Each frame, it tests whether every wheel collider among its children is grounded
 * on a collider tagged tagForHit. While all of them are, it counts timer down and starts a
 * coroutine. After parkingTime seconds, if the wheels still touch, that coroutine marks
 * LevelComplete once and loads GameOver two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WheelHitCheck : MonoBehaviour{

	public WheelCollider[] wheelsColliders;

	public bool hitTest = false;
	public float timer;
	public string tagForHit = string.Empty;
	public float parkingTime = 2.0f;

	private bool OneShotCheck = true;

	// Use this for initialization
	void Start ()
	{  
	timer = parkingTime;
		GetWheelCOllidersInHerericy();
	
	}



	// Update is called once per frame
	void Update(){

		int i = 0;
		foreach(WheelCollider wc in wheelsColliders){
			// The loop stops at the first wheel that misses, so hitTest ends up true only if every
			// wheel hits. With no wheels, it keeps its last value.
			if(getWheelHit(wc).collider != null && getWheelHit(wc).collider.tag == tagForHit){
				i++;
				hitTest = true;
			}else{
				hitTest = false;
				break;
			}
		}

		if(hitTest){
			if(timer > 0){
				timer-=Time.deltaTime;
			}
			// A new coroutine starts on every frame the wheels stay parked. OneShotCheck lets only
			// the first one that still sees hitTest complete the level.
			StartCoroutine (checkAfterDelay(parkingTime));
		} else {
			timer = parkingTime;
		}

	}

	//delays the parking checker for sometime so that player will spend some time in parking area
	IEnumerator checkAfterDelay (float delay) {
		
		yield return new WaitForSeconds (delay);
		if(hitTest && OneShotCheck)
		{

			StartCoroutine (WaitGE (2.0f));
			PlayerPrefs.SetString ("GameOver", "LevelComplete");
			hitTest =false;
			OneShotCheck = false;

		}else{
			timer = parkingTime;
		}
		
	}// delay end

	WheelHit getWheelHit(WheelCollider wc){
		WheelHit whh;
		// The boolean result is not used; Update reads the hit's collider instead.
		if(wc.GetGroundHit(out whh)){

		}
		return whh;
	}

	void GetWheelCOllidersInHerericy(){
		wheelsColliders = transform.GetComponentsInChildren<WheelCollider>();
	}

	IEnumerator WaitGE (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		SceneManager.LoadScene ("GameOver");

	}
}
