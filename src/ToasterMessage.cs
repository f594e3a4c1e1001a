using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short message under displayAnchor that goes away after showTime (unscaled time).
/// </summary>
public class ToasterMessage : MonoBehaviour {
	public static ToasterMessage Instance;

	public Transform displayAnchor;
	public float showTime = 2f;

	void Awake () {
		Instance = this;
	}

	public void SetSimpleMessage (string message, string soundName = "") {
		if (!string.IsNullOrEmpty(soundName))
			DCUtility.soundPopAtOrigin(soundName);

		GameObject toast = new GameObject("toast");
		toast.transform.SetParent(displayAnchor, false);
		toast.AddComponent<Text>().text = message;
		DCAnimation.AddWaitAnim(toast, showTime, () => Destroy(toast), true, true);
	}
}
