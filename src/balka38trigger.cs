/*
 * A Car-tagged collider entering trigger Cube gets its parent placed under parentc, so it moves
 * with parentc; entering CubeE unparents it.
 */
using UnityEngine;

public class balka38trigger : MonoBehaviour {

	public Transform parentc;



	void OnTriggerEnter (Collider other){
		if (other.transform.tag.Equals ("Car")) {
			if (this.name.Equals ("Cube")) {
				other.transform.parent.parent = parentc;
			} else if (this.name.Equals ("CubeE")) {
				other.transform.parent.parent =null;
			}
		}
	}
}
