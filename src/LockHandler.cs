/*
 * Each late frame, shows the lock overlay for every car index at or above UnlockedLevel and hides
 * the lower ones.
 */
using UnityEngine;

public class LockHandler : MonoBehaviour {
	public GameObject[] Car_Locks;

	void LateUpdate () {
		for (int i = 0; i < Car_Locks.Length; i++) {
			if (i >= PlayerPrefs.GetInt ("UnlockedLevel")) {
				Car_Locks [i].SetActive (true);
			} else {
				Car_Locks[i].SetActive(false);
			}
		}
	}
}
