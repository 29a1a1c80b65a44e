using UnityEngine;

public class TireRotation : MonoBehaviour {
	private float angleX;

	// Use this for initialization
	void Start(){
		// rotation.x is a quaternion component, not an angle in degrees.
		angleX = transform.rotation.x;
		}

	// Update is called once per frame
	void Update () {

		// Rotate adds to the current rotation, so a step of one degree a frame turns the wheel
		// steadily.
		angleX = angleX + 1f;
		transform.Rotate(1f,0,0);

			}
}
