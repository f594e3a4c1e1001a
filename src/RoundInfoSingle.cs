using UnityEngine;

/// <summary>
/// Single round info panel; the enlarger ad button is hidden during the bonus time.
/// </summary>
public class RoundInfoSingle : MonoBehaviour {
	public GameObject adBtn;

	void OnEnable () {
		if (DataClass.Instance != null)
			Refresh();
	}

	public void Refresh () {
		adBtn.SetActive(!DataClass.Instance.IsEnlargerBonusTime());
	}
}
