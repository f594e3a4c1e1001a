using UnityEngine;

/// <summary>
/// Equipment-room camera: moves to the full-body spot or to the spot of an item tab.
/// </summary>
public class EquipRoomCamControl : MonoBehaviour {
	public Camera cam;
	public Transform fullShot;
	// One spot per item tab: bow, arrow, bowString, quiver, glove, character.
	public Transform[] tabShots;

	public void EnterRoom () {
		TurnOnCam();
		MoveToFullshot();
	}

	public void MoveToFullshot () {
		MoveTo(fullShot);
	}

	public void MoveToItemTab (ItemType type) {
		int i = (int)type - (int)ItemType.bow;
		MoveTo(i >= 0 && i < tabShots.Length ? tabShots[i] : fullShot);
	}

	public void TurnOnCam () {
		cam.enabled = true;
	}

	void MoveTo (Transform spot) {
		transform.position = spot.position;
		transform.rotation = spot.rotation;
	}
}
