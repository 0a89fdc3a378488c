using UnityEngine;

/// <summary>
/// The player's car. The trigger zones it drives into start and end the run, find a car or lose
/// it; the race scene reads the flags.
/// </summary>
public class CarControl : MonoBehaviour {
	public GameObject compas;
	public GameObject target;
	public bool isStart;
	public bool isFinish;
	public bool isCarFound;
	public bool isAlife = true;

	void OnTriggerEnter (Collider other) {
		if (other.gameObject == target) {
			isStart = true;
		}
		if (other.gameObject.tag == "Finish") {
			isFinish = true;
		}
		if (other.gameObject.tag == "car") {
			isCarFound = true;
		}
		if (other.gameObject.tag == "dead") {
			isAlife = false;
		}
	}
}
