/*
 * Opens the equip room shop for this object's item type when the player clicks or taps the object
 * in the 3D scene, ignoring presses that land on UI. The editor reads the mouse and other
 * platforms read the first touch, but both paths end in the same scene raycast and shop call.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipRoomItemSelect : MonoBehaviour {
	public Camera camObject;
	public ItemType type;
	
	void Update () {
		if (Application.isEditor) {
			if (Input.GetMouseButtonDown (0)) {
				Ray ray = camObject.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;

				UnityEngine.EventSystems.PointerEventData eventData = new UnityEngine.EventSystems.PointerEventData (UnityEngine.EventSystems.EventSystem.current);
				eventData.position = Input.mousePosition;
				
				// The event system raycast collects every UI element under the cursor. Any result
				// means the click belongs to the UI, so the scene raycast is skipped.
				List<UnityEngine.EventSystems.RaycastResult> uiHit = new List<UnityEngine.EventSystems.RaycastResult>();			
				UnityEngine.EventSystems.EventSystem.current.RaycastAll (eventData, uiHit);
				
				if (uiHit.Count > 0) {
					return;
				}
				
				if (Physics.Raycast(ray, out hit)) {
					// Only a hit on this same object opens the shop. The physics ray reports only
					// the nearest collider, so another object in front blocks the press.
					if (hit.transform.gameObject == this.gameObject) {
						EquipRoom equipRoom = GameObject.FindObjectOfType<EquipRoom>();
						equipRoom.Open_ShopByType(type);
					}
				}
			}
		} else {
			if (Input.touchCount > 0) {
				if (Input.GetTouch(0).phase == TouchPhase.Began) {
					Ray ray = camObject.ScreenPointToRay(Input.GetTouch(0).position);
					
					// On touch devices the UI check uses the first touch's finger id instead of a
					// manual UI raycast.
					if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId)) {
						return;
					}
					
					RaycastHit hit;
					if (Physics.Raycast(ray, out hit)) {
						if (hit.transform.gameObject == this.gameObject) {
							EquipRoom equipRoom = GameObject.FindObjectOfType<EquipRoom>();
							equipRoom.Open_ShopByType(type);
						}
					}
				}
			}
		}
	}
}
