/*
 * When a Car enters while the camera follows a target, it clears that target, destroys the car's
 * parent object after 0.3 seconds and reloads the current scene asynchronously.
 */
using UnityEngine;
using System.Collections;

public class waterEnter47 : MonoBehaviour {
	
	GameObject cam;
	GameObject tempCar;
	// Use this for initialization
	void Start () {
		
		cam = GameObject.FindGameObjectWithTag ("MainCamera");
		
	}
	
	void OnTriggerEnter (Collider other){
		
		if (other.transform.tag.Equals ("Car")) {
			if (cam.gameObject.GetComponent<CarCameras> ().target != null) {
				
				transform.collider.enabled=false;
				tempCar=other.gameObject.transform.parent.gameObject;
				// With target null, this and the other triggers that test it ignore further Car
				// entries.
				cam.GetComponent<CarCameras>().target=null;
				StartCoroutine(RemoveCarAndReload(1));
			}
		}
		
	}
	
	IEnumerator RemoveCarAndReload (float waitingTime){
		yield return new WaitForSeconds(0.3f);
		Destroy(tempCar);
		Application.LoadLevelAsync(Application.loadedLevelName);
		transform.collider.enabled=true;
		
		
	}
	
}
