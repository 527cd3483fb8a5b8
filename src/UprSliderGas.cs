using UnityEngine;

/// <summary>
/// Empty; the level-19 start light keeps it disabled until the gas turns on.
/// </summary>
public class UprSliderGas : MonoBehaviour {
}
