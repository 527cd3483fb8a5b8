using UnityEngine;

public class FinishEnterlev19 : FinishEnter {

	// Sent by lev19svetofor when time runs out: while the trigger is still enabled the car has not
	// finished, so the level restarts.
	void EndTimer () {
		if (transform.collider.enabled) {
			Application.LoadLevelAsync(Application.loadedLevelName);
		}
	}
}
