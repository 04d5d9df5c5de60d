// Stand-in for the RTC tank controller (the tank physics is not rebuilt): a plain component the scripts enable, disable and destroy.
using UnityEngine;

public class RTCTankController : MonoBehaviour {
}
