using UnityEngine;

/// <summary>
/// The equipment room's 3D set: Refresh dresses its characters in the equipped items.
/// </summary>
public class EquipRoomObj : MonoBehaviour {
	public void Refresh () {
		foreach (CharOutfit outfit in GetComponentsInChildren<CharOutfit>(true))
			outfit.Refresh();
	}
}
