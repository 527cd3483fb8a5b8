/*
 * Slows a Car-tagged collider's parent while it is inside this trigger by cutting drivetrain
 * torque and raising drag, and undoes both on exit.
 */
using UnityEngine;

public class WaterCube : MonoBehaviour {
    /// <summary>
    /// Holds the torque read at the latest entry, which exit writes back.
    /// </summary>
    float maxTorque;
	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag.Equals("Car"))
        {
            maxTorque = other.transform.parent.gameObject.GetComponent<Drivetrain>().maxTorque;
            // Divides by 1.5, so a torque of 300 becomes 200.
            other.transform.parent.gameObject.GetComponent<Drivetrain>().maxTorque = maxTorque / 1.5f;
            other.transform.parent.gameObject.rigidbody.drag = 1f;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag.Equals("Car"))
        {
            other.transform.parent.gameObject.GetComponent<Drivetrain>().maxTorque = maxTorque;
            // Drag goes back to a fixed 0, not to its value before entry.
            other.transform.parent.gameObject.rigidbody.drag = 0f;
        }
    }
}
