using UnityEngine;

/// <summary>
/// Round info panel; the enlarger ad button is hidden during the bonus time.
/// </summary>
public class RoundInfoHunting : MonoBehaviour {
	public GameObject adBtn;

	void OnEnable () {
		if (DataClass.Instance != null)
			Refresh();
	}

	public void Refresh () {
		adBtn.SetActive(!DataClass.Instance.IsEnlargerBonusTime());
	}
}
