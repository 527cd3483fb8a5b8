using UnityEngine;

public class CarCameras : MonoBehaviour {
	public Transform target;
	private Vector3 offset;

	void Start () {
		if (target) offset = target.position - transform.position;
	}

	// Follows the target at the offset it had at Start; without a target the camera stays.
	void LateUpdate () {
		if (target) transform.position = target.position - offset;
	}
}
