/*
 * Hands its camera positions to the sibling camera-switch controller when it starts.
 */
using UnityEngine;

public class CameraSwitchPosition_ViewPresenter : MonoBehaviour {
	public Transform[] _cameraPositions;

	void Start () {
		GetComponent<_CameraSwitchController> ().AsignCameraPositions (this);
	}
}
