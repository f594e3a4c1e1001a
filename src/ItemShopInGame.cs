/*
 * An in-game arrow shop that pauses the game while it is shown and lets the player buy or equip
 * arrows from its slots. A clicked slot arrives through SelectSlot. If an arrow other than aw01 is
 * already equipped, a dialog asks for confirmation first. ActionItemSelect then buys an unowned
 * item (state 0) through ItemBuy or equips an owned one (state 2). Both paths drop the previously
 * equipped non-aw01 arrow from the purchased list, equip the new arrow, recompute the final
 * options, refresh the outfit and the slots, raise the equip-change event and send BACK to the
 * storyboard.
 */
using UnityEngine;

public class ItemShopInGame : DCAnimateClose {
	
	public ItemSlotInGame[] itemSlot;
	
	/// <summary>
	/// Pause and resume are tied to enable and disable, so the game stays stopped exactly while the
	/// shop is active.
	/// </summary>
	void OnEnable(){
        GameControl.PauseGame();
    }
	
	void OnDisable(){
		GameControl.ResumeGame();
	}
	
	public void Refresh(){
		UpdateUI();
    }
	
	void UpdateUI(){
		for(int i = 0 ; i < itemSlot.Length ; i++){
			itemSlot[i].Refresh();
		}
	}
	
	/// <summary>
	/// Reached by name through SendMessage from ItemSlotInGame.ButtonAct_Self.
	/// </summary>
	void SelectSlot(ItemSlotInGame slot){
		// State 1 means the item is already equipped, so there is nothing to do.
		if(slot.state == 1) {			
			return;
		}
		
		UserData userData = DataClass.Instance.userData;
		ItemOriginalData equip = userData.GetEquippedItem(ItemType.arrow);
		if(equip != null && equip.id != "aw01"){
			Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
			dlg.Init(Localization.Get("alreadyUseItem"), equip.itemSprite, Localization.Get("alreadyUseItemDesc"), Localization.Get("ok"), Localization.Get("cancel"), (num) => ActionItemSelect(slot, num));
			
			return;
		}
		
		ActionItemSelect(slot, 0);
	}
	
	void ActionItemSelect(ItemSlotInGame slot, int selectNum)
	{
		// Only selection 0 goes ahead; SelectSlot passes 0 directly when no confirmation is
		// needed.
		if (selectNum != 0)
			return;
		
		UserData userData = DataClass.Instance.userData;
		AppData appData = DataClass.Instance.appData;
		switch(slot.state){
			case 0:
				if(userData.IsExistCost(slot.itemData.standardCost.GetSaleCost(appData.dcRate)))
				{
					ItemBuy(slot, 0);
				}
				else{
					NotEnoughCredit.PopNotEnoughDig(slot.itemData.standardCost.GetSaleCost(appData.dcRate));
				}
				break;
			case 2:
				ItemOriginalData equip = userData.GetEquippedItem(ItemType.arrow);
				if(equip != null && equip.id != "aw01"){
					// The replaced arrow leaves the purchased list, so its slot falls back to
					// state 0 and must be bought again.
					userData.purchasedItem.Remove(equip.id);
				}
				
				userData.EquipItem(slot.itemID);
				
				DataClass.Instance.UpdateFinalOption();
				
				CharOutfit outfit = GameObject.FindObjectOfType<CharOutfit>();
				if(outfit != null) {
					outfit.Refresh();
					GameControl.Instance.Animate1stModel("aimReady");
				}
				
				DataClass.Instance.gameData.OnItemEquipChange.doAction();
				
				UpdateUI();
			
				GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("BACK");
				
				break;
			case 1:
				break;
		}
	}
	
	void ItemBuy(ItemSlotInGame slot, int selectNum){
		UserData userData = DataClass.Instance.userData;
		AppData appData = DataClass.Instance.appData;
		
		// Everything in this block runs only if ConsumeCost returns true.
		if(selectNum == 0 && userData.ConsumeCost(slot.itemData.standardCost.GetSaleCost(appData.dcRate)))
		{
			ToasterMessage.Instance.SetSimpleMessage( Localization.Get("itemPurchased"), "complete");
			
			ItemOriginalData equip = userData.GetEquippedItem(ItemType.arrow);
			if(equip != null && equip.id != "aw01"){
				userData.purchasedItem.Remove(equip.id);
			}
			
			userData.purchasedItem.Add(slot.itemID);
			userData.EquipItem(slot.itemID);
			
			GPAnalyticsManager.Instance.SendEvent("shop", "buy item", "item "+ slot.itemID);

			DataClass.Instance.UpdateFinalOption();
			
			CharOutfit outfit = GameObject.FindObjectOfType<CharOutfit>();
			if(outfit != null) {
				outfit.Refresh();
				GameControl.Instance.Animate1stModel("aimReady");
			}
			
			DataClass.Instance.gameData.OnItemEquipChange.doAction();
			
			UpdateUI();
			
			GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("BACK");
		}
	}
}
