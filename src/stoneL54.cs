/*
 * When a Car enters while the camera still has a target, it disables this trigger. After 4.5
 * seconds it makes stone a non-kinematic trigger so it falls.
 */
using UnityEngine;
using System.Collections;

public class stoneL54 : MonoBehaviour {
	
	public GameObject stone;
	GameObject cam ;
	
	
	// Use this for initialization
	void Start () {
		
		cam = GameObject.FindGameObjectWithTag ("MainCamera");
		
	}
	
	void OnTriggerEnter (Collider other){
		
		if (other.transform.tag.Equals ("Car")) {
			if (cam.gameObject.GetComponent<CarCameras> ().target != null) {
				
				transform.collider.enabled=false;
				StartCoroutine(DropStone(1));

			}
		}
		
	}
	
	
	IEnumerator DropStone (float waitingTime){


		yield return new WaitForSeconds(4.5f);

		stone. collider.isTrigger=true;
		stone. rigidbody.isKinematic=false;


	}

}
