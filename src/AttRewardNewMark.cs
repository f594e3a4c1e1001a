using UnityEngine;

/// <summary>
/// Shows mark while any attendance reward is still to be taken.
/// </summary>
public class AttRewardNewMark : MonoBehaviour {
	public GameObject mark;

	void OnEnable () {
		if (DataClass.Instance != null)
			Refresh();
	}

	public void Refresh () {
		bool canTake = false;
		foreach (bool b in DataClass.Instance.userData.attRewardGetTable)
			canTake |= b;
		mark.SetActive(canTake);
	}
}
