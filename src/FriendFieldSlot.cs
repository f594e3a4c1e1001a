/*
 * Draws one field choice for the friend setup, white when selected and gray otherwise, with a lock
 * shown when the background is unavailable. Pressing an unlocked slot sends SelectField with this
 * slot to the activator. SendMessage raises no error if the activator has no such method.
 */
using UnityEngine;

public class FriendFieldSlot : MonoBehaviour {
	public GameObject activator;
	
	public string bgId;
	public GameObject lockObj;
	
	public void Init (bool isSelect) {
		UnityEngine.UI.Image slotImageControl = GetComponent<UnityEngine.UI.Image>();
		slotImageControl.sprite = BGOriginalData.dict[bgId].bgSprite;
		slotImageControl.color = isSelect ? Color.white : Color.gray;
		
		lockObj.SetActive(IsLockedField());
	}
	
	private bool IsLockedField() {
		return !DataClass.Instance.gameData.IsBgAvailable(bgId);
	}
	
	public void ButtonAct_Select () {
		if (IsLockedField() == true) {
			return;	
		}
		
		if(activator != null) {
			activator.SendMessage("SelectField", this, SendMessageOptions.DontRequireReceiver);	
		}
	}
}
