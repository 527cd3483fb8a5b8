/*
 * Starts an asynchronous load of the named level and discards the returned operation.
 */
using UnityEngine;

public class zagr : MonoBehaviour {

	public void StartLev (string levelName) {
		Application.LoadLevelAsync(levelName);
	}
}
