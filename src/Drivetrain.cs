/*
 * Plain data: the current gear and a torque limit, both set from outside.
 */
using UnityEngine;

public class Drivetrain : MonoBehaviour {
	public int gear;
	public float maxTorque;
}
