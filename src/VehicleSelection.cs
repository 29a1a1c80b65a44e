/*
 * Vehicle picker. The children of the object named Main Camera are the car models, one per carID
 * counted from 1. Start shows car 1, and OnNext and OnPrev swap the active child within 1 to 5.
 * Each change saves carID as MonsterTruck and copies that car's Specs into the three sliders. The
 * shown car spins every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour {
	[System.Serializable]
	public class Specs{
		public float accel;
		public float handling;
		public float topSpeed;
	}

	public Slider accel;
	public Slider handling;
	public Slider topSpeed;
	/// <summary>
	/// Indexed by carID - 1, so it needs an entry for each car from 1 to 5.
	/// </summary>
	public Specs[] values;

	private int carID = 1;
	public float carRotationSpeed = 90f;

	void Awake() {
	}

	void Start () {
		// Resets timeScale, since a paused or slowed-down previous scene can leave it below 1.
		Time.timeScale = 1f;
		SetDefaultCar ();
		GoogleAnalyticsV4.getInstance ().LogScreen ("VehicleSelection");
	}

	void Update () {
		RotateCar ();
	}

	void SetDefaultCar () {
		GameObject.Find ("Main Camera").transform.GetChild (carID-1).gameObject.SetActive (true);
		PlayerPrefs.SetInt ("MonsterTruck", carID);
		Debug.Log ("MonsterTruck" + carID);
		accel.value = values[carID-1].accel;
		handling.value = values[carID-1].handling;
		topSpeed.value = values[carID-1].topSpeed;
	}

	void RotateCar () {
		GameObject.Find ("Main Camera").transform.GetChild (carID-1).Rotate (0, Time.deltaTime * carRotationSpeed, 0);
	}
	public void OnNext () {
		if (carID < 5) {
			carID++;
			// carID was already incremented; for example, moving from 2 to 3 hides child 1 and
			// shows child 2.
			GameObject.Find ("Main Camera").transform.GetChild (carID-2).gameObject.SetActive (false);
			GameObject.Find ("Main Camera").transform.GetChild (carID-1).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("MonsterTruck", carID);
			accel.value = values[carID-1].accel;
			handling.value = values[carID-1].handling;
			topSpeed.value = values[carID-1].topSpeed;
		}
	}

	public void OnPrev () {
		if (carID > 1) {
			carID--;
			// carID was already decremented, so child carID is the car just left; for example,
			// going from 3 to 2 hides child 2 and shows child 1.
			GameObject.Find ("Main Camera").transform.GetChild (carID).gameObject.SetActive (false);
			GameObject.Find ("Main Camera").transform.GetChild (carID-1).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("MonsterTruck", carID);
			accel.value = values[carID-1].accel;
			handling.value = values[carID-1].handling;
			topSpeed.value = values[carID-1].topSpeed;
		}
	}

	public void OnBack () {
		Application.LoadLevel ("MainMenu");
	}

	public void OnSelect () {
		MoPubAds.showAd (MoPubAds._interstitialOnStartId);
		Application.LoadLevel ("LevelSelection");
	}
}
