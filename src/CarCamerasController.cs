/*
 * Turns the saloon camera on when asked, and nothing here turns it off again.
 */
using UnityEngine;

public class CarCamerasController : MonoBehaviour {
	public Camera saloonCamera;

	public void SetCameraSaloon () {
		saloonCamera.enabled = true;
	}
}
