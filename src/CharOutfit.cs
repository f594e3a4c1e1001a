using UnityEngine;

/// <summary>
/// A character's item models: under each part anchor, the child named after an equipped item id
/// is shown and the others hidden.
/// </summary>
public class CharOutfit : MonoBehaviour {
	public Transform[] parts;

	public void Refresh () {
		var equipped = DataClass.Instance.userData.currentEquippedItem;
		foreach (Transform part in parts) {
			for (int i = 0; i < part.childCount; i++) {
				GameObject model = part.GetChild(i).gameObject;
				model.SetActive(equipped.Contains(model.name));
			}
		}
	}
}
