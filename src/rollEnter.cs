/*
 * When a Car enters while the main camera's CarCameras still has a target, switches to the saloon
 * camera view; a Car leaving under the same condition only prints 1.
 */
using UnityEngine;
using System;

public class rollEnter : MonoBehaviour {

	GameObject cam ;

	// Use this for initialization
	void Start () {
		
		cam = GameObject.FindGameObjectWithTag ("MainCamera");

	}

	void OnTriggerEnter (Collider other){
	
		if (other.transform.tag.Equals ("Car")) {
			if (cam.gameObject.GetComponent<CarCameras> ().target != null) {
				cam.GetComponent<CarCamerasController>().SetCameraSaloon();
			}
		}
		   	
	}

	void OnTriggerExit(Collider other){

	if (other.transform.tag.Equals("Car")){
		if (cam.gameObject.GetComponent<CarCameras>().target != null){
			print (1);
			}	
		}
	}
	
}
