// Stand-in for Edy's Vehicle Physics (EVP; the vehicle physics is not rebuilt): plain components holding the tuning and inputs the scripts set and read.
using UnityEngine;

namespace EVP {
	public class WheelData {
		public bool grounded;
	}

	public class VehicleController : MonoBehaviour {
		public float maxSpeedForward;
		public float maxSpeedReverse;
		public float maxSteerAngle;
		public float maxDriveForce;
		public float maxDriveSlip;
		public float driveForceToMaxSlip;
		public float tireFriction;

		public float throttleInput;
		public float steerInput;
		public float handbrakeInput;

		public WheelData[] wheelData = new WheelData[0];

		public float speed {
			get {
				Rigidbody body = GetComponent<Rigidbody>();
				return body ? body.velocity.magnitude : 0f;
			}
		}
	}

	public class VehicleStandardInput : MonoBehaviour {
		public float throttleInput;

		// Clears its inputs and those of the vehicle on the same object.
		public void ResetParamsInput() {
			throttleInput = 0f;
			VehicleController controller = GetComponent<VehicleController>();
			if (controller) controller.throttleInput = controller.steerInput = controller.handbrakeInput = 0f;
		}
	}

	public class VehicleAudio : MonoBehaviour {
	}

	public class VehicleTireEffects : MonoBehaviour {
	}

	public class RigidbodyPause : MonoBehaviour {
	}
}
