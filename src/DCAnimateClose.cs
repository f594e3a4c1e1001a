using UnityEngine;
using System.Collections;

/// <summary>
/// A screen that shrinks away over closeTime (unscaled time, so it closes while the game is paused)
/// before it is hidden; isQuit holds while it closes, so a second tap does nothing.
/// </summary>
public class DCAnimateClose : DCObject {
	public float closeTime = 0.2f;

	public override void Quit () {
		if (isQuit || isKill)
			return;
		if (!gameObject.activeInHierarchy) {
			gameObject.SetActive(false);
			return;
		}
		isQuit = true;
		StartCoroutine(CloseAnim());
	}

	IEnumerator CloseAnim () {
		Vector3 scale = transform.localScale;
		for (float t = 0; t < closeTime && isQuit; t += Time.unscaledDeltaTime) {
			transform.localScale = scale * (1f - t / closeTime);
			yield return null;
		}
		transform.localScale = scale;
		// A Startup during the close keeps the screen open.
		if (isQuit) {
			isQuit = false;
			gameObject.SetActive(false);
		}
	}
}
