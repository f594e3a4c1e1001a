/*
 * Edits the friend match settings kept in the user data: field background, target type, target
 * movement, target size and wind strength. Each button handler writes one setting and then redraws
 * only that part of the UI. OnEnable redraws every part and scrolls the field list to the selected
 * field, and OnDisable saves the user data. Field slots report a choice by sending the SelectField
 * message.
 */
using UnityEngine;

public class FriendEnvSelect : MonoBehaviour {
	public FriendFieldSlot[] fieldSlot;
	public Transform fieldSelFxObj;
	public Transform fieldContents;
	
	public GameObject fieldTabObj;
	public GameObject targetTabObj;
	public GameObject targetMoveTurnObj;
	public GameObject targetSizeTabObj;
	public GameObject windStrengthTabObj;
	
	void OnEnable () {
		UpdateFieldUI();
		UpdateTargetType();
		UpdateTargetSize();
		UpdateWindStrength();
		
		UpdateFieldPositionReset();
	}
	
	void OnDisable () {
		DataClass.Instance.SaveUserData();
	}
	
	void UpdateFieldPositionReset () {
		UserData userData = DataClass.Instance.userData;
		
		// The scroll velocity is zeroed first so leftover momentum does not move the content after
		// it is placed.
		fieldContents.parent.GetComponent<UnityEngine.UI.ScrollRect>().velocity = Vector2.zero;
		for (int i = 0 ; i < fieldSlot.Length ; ++i) {
			if (fieldSlot[i].bgId == userData.friendGameData.bgId) {
				// The offset treats slots as 150 units apart, so the matching slot at index 2 puts
				// the content at x = -300. When no slot matches, the content stays where it was.
				fieldContents.localPosition = new Vector3(-150 * i, 0 , 0);
				break;
			}
		}
	}
	
	void UpdateFieldUI () {
		UserData userData = DataClass.Instance.userData;
		Transform selectedSlot = null;
		
		// Every slot whose bgId matches the saved one is drawn as selected. The effect marker goes
		// to the last match, or stays put when nothing matches.
		for (int i = 0 ; i < fieldSlot.Length ; ++i) {
			if (fieldSlot[i].bgId == userData.friendGameData.bgId) {
				fieldSlot[i].Init(true);
				selectedSlot = fieldSlot[i].transform;
			} else {
				fieldSlot[i].Init(false);
			}
		}
		
		if (selectedSlot != null) {
			fieldSelFxObj.localPosition = selectedSlot.localPosition;	
		}
	}
	
	void UpdateTargetType () {
		UserData userData = DataClass.Instance.userData;
		
		// Every DCTab component on the object gets the same value, so several tab groups on one
		// object stay in step.
		DCTab[] targetTab = targetTabObj.GetComponents<DCTab>();
		for (int i = 0 ; i < targetTab.Length ; ++i) {
			targetTab[i].TabSelect(userData.friendGameData.targetType);	
		}
		
		// The movement toggle shares this redraw, so ButtonAct_TargetMoveToggle calls
		// UpdateTargetType.
		targetMoveTurnObj.SetActive(userData.friendGameData.movementFlag);
	}
	
	void UpdateTargetSize () {
		UserData userData = DataClass.Instance.userData;
		
		DCTab[] sizeTab = targetSizeTabObj.GetComponents<DCTab>();
		for (int i = 0 ; i < sizeTab.Length ; ++i) {
			sizeTab[i].TabSelect(userData.friendGameData.targetSize);	
		}
	}
	
	void UpdateWindStrength () {
		UserData userData = DataClass.Instance.userData;
		
		DCTab[] windTab = windStrengthTabObj.GetComponents<DCTab>();
		for (int i = 0 ; i < windTab.Length ; ++i) {
			windTab[i].TabSelect(userData.friendGameData.windStrength);	
		}
	}
	
	public void ButtonAct_TargetType (int targetType) {
		UserData userData = DataClass.Instance.userData;
		
		userData.friendGameData.targetType = targetType;
		
		UpdateTargetType();
	}
	
	public void ButtonAct_TargetMoveToggle () {
		UserData userData = DataClass.Instance.userData;
		
		userData.friendGameData.movementFlag = !userData.friendGameData.movementFlag;
		
		UpdateTargetType();
	}
	
	public void ButtonAct_TargetSize (int targetSize) {
		UserData userData = DataClass.Instance.userData;
		
		userData.friendGameData.targetSize = targetSize;
		
		UpdateTargetSize();
	}
	
	public void ButtonAct_WindStrength (int windStrength) {
		UserData userData = DataClass.Instance.userData;
		
		userData.friendGameData.windStrength = windStrength;
		
		UpdateWindStrength();
	}
	
	/// <summary>
	/// Reached by name through SendMessage from a FriendFieldSlot, which skips locked fields before
	/// sending.
	/// </summary>
	void SelectField (FriendFieldSlot slot) {
		UserData userData = DataClass.Instance.userData;
		
		userData.friendGameData.bgId = slot.bgId;
		
		UpdateFieldUI();
	}
}
