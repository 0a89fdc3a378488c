// Stand-in for the vehicle physics package, a physics engine that is not rebuilt here: no car moves;
// these hold only what the race scene sets and reads.
using UnityEngine;

public class CarDynamics : MonoBehaviour {
	public Skidmarks skidmarks;
	public string controller;

	public void SetController (string name) {
		controller = name;
	}
}

public class TouchButton {
	public GUITexture texture;
}

public class MobileCarController : MonoBehaviour {
	public TouchButton throttleButton = new TouchButton();
	public TouchButton brakeButton = new TouchButton();
	public TouchButton handbrakeButton = new TouchButton();
	public TouchButton leftButton = new TouchButton();
	public TouchButton rightButton = new TouchButton();
	public bool isButtons = true;
	public bool isGameOver;
}

public class CarCameras : MonoBehaviour {
	public Transform target;
}

public class Skidmarks : MonoBehaviour { }
