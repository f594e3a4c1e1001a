using UnityEngine;

/// <summary>
/// The shop's display stand: shows the child model named after the item's id, hides the others.
/// </summary>
public class EquipShopObj : MonoBehaviour {
	public void UpdateShopObj (ItemOriginalData item) {
		for (int i = 0; i < transform.childCount; i++) {
			GameObject model = transform.GetChild(i).gameObject;
			model.SetActive(item != null && model.name == item.id);
		}
	}
}
