/*
 * Slows game time and enables cam2 while a collider is inside this trigger.
 */
using UnityEngine;

public class UpEnter47 : MonoBehaviour {
	public Camera cam2;
	// Use this for initialization
	void Start () {
		// Time scale is global, so start at normal speed.
		Time.timeScale = 1;
	}

	void OnTriggerEnter() {
		Time.timeScale = .3f;
		cam2.enabled = true;
	}

	void OnTriggerExit() {
		Time.timeScale = 1f;
		cam2.enabled = false;
	}
}
