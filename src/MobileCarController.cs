/*
 * Holds only the brake flag, which the finish test expects to be set.
 */
using UnityEngine;

public class MobileCarController : MonoBehaviour {
	public bool brakeButton;
}
