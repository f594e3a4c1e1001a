/*
 * Shows a friend target preview only while the button is held: the normal view for target type 0
 * and the animal view for any other type. Release and enable both hide both views.
 */
using UnityEngine;

public class QuickFriendView : MonoBehaviour {
	public GameObject normalTargetView;
	public GameObject animalTargetView;
	
	void OnEnable () {
		ButtonRelease();
	}
	
	public void ButtonDown () {
		if (DataClass.Instance.userData.friendGameData.targetType == 0) {
			normalTargetView.SetActive(true);
		} else {
			animalTargetView.SetActive(true);
		}
	}
	
	public void ButtonRelease () {
		normalTargetView.SetActive(false);
		animalTargetView.SetActive(false);
	}
}
