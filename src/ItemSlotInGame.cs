/*
 * One shop slot for itemID. When enabled it looks up the item's data and shows its sprite, the
 * text of its first option, an equipped mark and a state tab. State 1 means equipped, state 2
 * means bought but not equipped, and state 0 means not owned. In state 0 the cost shown is the
 * sale price when dcRate is positive. A click passes this slot to the activator's SelectSlot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlotInGame : MonoBehaviour {
	
	public GameObject activator;
	
	public string itemID;
	
	public Image itemImage;
	
	public GameObject isEquippedMark;
	
	public DCCostControl buyCost;
	
	public Text ItemSimpleDescText;
	
	public DCTab stateTab;
	
	[HideInNormalInspector]
	public ItemOriginalData itemData;
	
	[HideInNormalInspector]
	public int state;
	
	void OnEnable(){
		if(DataClass.Instance == null) return;
			
		itemData = ItemOriginalData.dict[itemID];
		UpdateUI();
	}

	public void Refresh()
    {    
        UpdateUI();
    }
	
	void UpdateUI(){
		UserData userData = DataClass.Instance.userData;
		
		itemImage.sprite = itemData.itemSprite;
		// Native sprite size is applied only when the aspect ratio is not preserved.
		if(!itemImage.preserveAspect){
			itemImage.SetNativeSize();
		}
		// Items with no options show empty text.
		ItemSimpleDescText.text = itemData.itemOption.Count == 0 ? string.Empty : itemData.itemOption[0].GetOptString();
		
		isEquippedMark.SetActive(userData.currentEquippedItem.Contains(itemID));
		if(userData.currentEquippedItem.Contains(itemID)){
			state = 1;
		} else if(userData.purchasedItem.Contains(itemID)){
			state = 2;
		} else {
			state = 0;
			if(DataClass.Instance.appData.dcRate > 0)
                buyCost.Cost = itemData.standardCost.GetSaleCost(DataClass.Instance.appData.dcRate);
            else
                buyCost.Cost = itemData.standardCost;
		}
		stateTab.TabSelect(state);
	}
	
	public void ButtonAct_Self(){
		if(activator != null){
			activator.SendMessage("SelectSlot", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
