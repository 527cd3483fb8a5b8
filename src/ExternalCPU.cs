/*
 * Each physics step turns this object part of the way toward the object named FINISHCPU, found
 * once in Start.
 */
using UnityEngine;

public class ExternalCPU : MonoBehaviour {

	public Transform target;
	private Transform mtransform;
	public float cameraSmoothing = 5f;
	// Use this for initialization
	void Start () {
		target = GameObject.Find("FINISHCPU").transform;
		mtransform = transform;
	}
	
	void FixedUpdate () {
		
		if(target)
		{
			Vector3 forw = target.position - mtransform.position;
			
			Quaternion rotation = Quaternion.LookRotation(forw);
			// The fraction is step time times smoothing, so a 0.02 step with smoothing 5 covers a
			// tenth.
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.fixedDeltaTime * cameraSmoothing);
		}
		
	}
}
