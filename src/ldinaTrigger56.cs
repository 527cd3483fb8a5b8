/*
 * When a Car whose parent's rigidbody mass exceeds 1100 enters, plays ld1's animation and this
 * object's sound; when it leaves, plays ld2's animation and the sound.
 */
using UnityEngine;

public class ldinaTrigger56 : MonoBehaviour {
	
	public GameObject ld1;
	public GameObject ld2;
	public GameObject stena;
	
	void OnTriggerEnter (Collider other){
		if (other.transform.tag.Equals("Car") && other.transform.parent.rigidbody.mass>1100){
			if (ld1){
				ld1.animation.Play();
			}
			audio.Play();
			if (stena){
				// With isTrigger off, stena becomes a solid collider that blocks later bodies.
				stena.collider.isTrigger=false;
			}
		}
	}
	
	void OnTriggerExit (Collider other){
		if (other.transform.tag.Equals("Car") && other.transform.parent.rigidbody.mass>1100){
			if (ld2){
				ld2.animation.Play();
			}
			audio.Play();
		}
	}
	

}
