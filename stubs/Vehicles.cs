// Stand-ins for the bought vehicle-physics and camera assets; not those assets. The controller
// only keeps the values that it is given, and the camera only its mode and fixed target.
using UnityEngine;

namespace EVP {
	public class VehicleController : MonoBehaviour {
		public float acceleration { get; private set; }
		public float maxSpeed { get; private set; }
		public float handling { get; private set; }
		public float braking { get; private set; }

		public void SetAcceleration (float value) {
			acceleration = value;
		}

		public void SetMaxSpeed (float value) {
			maxSpeed = value;
		}

		public void SetHandling (float value) {
			handling = value;
		}

		public void SetBraking (float value) {
			braking = value;
		}
	}

	public class EdyVehicleCamera : MonoBehaviour {
		public enum Mode { SmoothFollow, Fixed }

		public Mode mode;
		public Transform targetFixedPosition;
	}
}

namespace UnityStandardAssets.Vehicles.Car {
	public class CarController : MonoBehaviour {
	}
}

public class VehicleControl : MonoBehaviour {
}

public class CarController : MonoBehaviour {
}
