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

		// Rotate adds to the current rotation, so the growing angle makes the spin speed up each
		// frame.
		angleX = angleX + 1f;
		transform.Rotate(angleX,0,0);

			}
}
