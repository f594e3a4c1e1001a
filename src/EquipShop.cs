/*
 * Drives the equipment shop screen, which has one tab per item type and a separate page index per
 * tab into that type's item list. Enabling the screen reads the last selected type (bow when
 * None), starts each page at the equipped item, and selects the tab. Selecting the tab redraws the
 * name, cost, sale price, state, options and dots through UpdateCurrentItem. Next, Prev, Equip and
 * Purchase change the page or the user data and then redraw the same way. Disabling saves the user
 * data and restarts the equip room object that enabling closed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EquipShop : MonoBehaviour {
	public Text itemNameText;
	public DCCostControl itemCost;
	public DCCostControl saleItemDescText;
	public DCTab stateTab;
	public Text itemDescText;
	public GameObject itemOptAnchor;
	public ItemOptSlot[] itemOptSlot;
	public Transform[] buttonTransform;
	public Transform selectEffectObj;
	public DotNaviagtor dotNavigator;

	public Text useText;
	public Text equippedText;
	public Text buyText;
	
	private EquipRoomObj equipRoomObjControl;
	private EquipShopObj equipShopObjControl;
	private EquipRoomCamControl camControl;
	
	private ItemType currentTab;
	/// <summary>
	/// Page index per tab, indexed by TypeToTabNum (0 bow through 5 character).
	/// </summary>
	private int[] currentPage;
	
	/// <summary>
	/// Sale pricing is decided once in Awake: any discount rate above zero in the app data turns it
	/// on and is kept in dcValue.
	/// </summary>
	private bool isSale;
	private float dcValue;
	
	void Awake () {
		// Six slots, one per tab. InitPageNum fills slots 0 to 4, so the character slot keeps the
		// value it had before.
		currentPage = new int[6];
		
		if (DataClass.Instance.appData.dcRate > 0) {
			isSale = true;
			dcValue = DataClass.Instance.appData.dcRate;
		} else {
			isSale = false;
		}
	}

	void OnEnable () {
		if (DataClass.Instance == null) {
			return;
		}
		
		equipRoomObjControl = GameObjectProvider.Instance.GetObject("equipRoomObj").GetComponent<EquipRoomObj>();
		equipShopObjControl = GameObjectProvider.Instance.GetObject("equipShopObj").GetComponent<EquipShopObj>();
		camControl = GameObjectProvider.Instance.GetObject("equipRoomCam").GetComponent<EquipRoomCamControl>();
		
		GameData gameData = DataClass.Instance.gameData;
		
		currentTab = gameData.currentItemSelectedType;
		
		if (currentTab == ItemType.None) {
			currentTab = ItemType.bow;
		}
		
		// StartBlur closes the equip room object while the shop is shown, and EndBlur on disable
		// turns the room camera on and restarts that object.
		StartBlur ();
		
		InitPageNum();
		// TypeToTabNum is zero-based and ButtonAct_TabSelect takes one-based tab numbers, hence
		// the + 1. For example, arrow maps to 1 and is selected as tab 2.
		ButtonAct_TabSelect(TypeToTabNum(currentTab) + 1);
	}

	void OnDisable () {
		if (DataClass.Instance == null) {
			return;
		}
		
		DataClass.Instance.SaveUserData();
		EndBlur ();
	}
	
	/// <summary>
	/// Gives the equipped item's position in its type's list, so the shop opens on that item. When
	/// nothing of this type is equipped, it returns 0.
	/// </summary>
	private int GetItemIndexInList(ItemType type) {
		UserData userData = DataClass.Instance.userData;
		ItemOriginalData equippedItem = userData.GetEquippedItem(type);
		if (equippedItem == null) {
			return 0;
		} else {
			return ItemOriginalData.GetItemList(type).IndexOf(equippedItem);	
		}
	}
	
	private void InitPageNum() {
		currentPage[0] = GetItemIndexInList(ItemType.bow);
		currentPage[1] = GetItemIndexInList(ItemType.arrow);
		currentPage[2] = GetItemIndexInList(ItemType.bowString);
		currentPage[3] = GetItemIndexInList(ItemType.quiver);
		currentPage[4] = GetItemIndexInList(ItemType.glove);
	}
	
	public void StartBlur () {
		GameObjectProvider.Instance.QuitObject("equipRoomObj");
	}
	
	public void EndBlur () {
		camControl.TurnOnCam();
		GameObjectProvider.Instance.StartupObject("equipRoomObj", null);
	}
	
	/// <summary>
	/// One-based like the tab buttons, from 1 bow to 6 character. Any other number gives None.
	/// </summary>
	private ItemType TabNumToType(int tabNum) {
		switch (tabNum) {
			case 1: return ItemType.bow;
			case 2: return ItemType.arrow;
			case 3: return ItemType.bowString;
			case 4: return ItemType.quiver;
			case 5: return ItemType.glove;
			case 6: return ItemType.character;
			default: return ItemType.None;
		}	
	}
	
	/// <summary>
	/// The reverse mapping is zero-based because its result indexes currentPage and
	/// buttonTransform. Unknown types fall back to 0, the bow slot.
	/// </summary>
	private int TypeToTabNum(ItemType type) {
		switch (type) {
			case ItemType.bow: return 0;
			case ItemType.arrow: return 1;
			case ItemType.bowString: return 2;
			case ItemType.quiver: return 3;
			case ItemType.glove: return 4;
			case ItemType.character: return 5;
			default: return 0;
		}	
	}
	
	/// <summary>
	/// Returns -1 when no item exists at the current page. Otherwise it returns the state the user
	/// data reports for that item's id.
	/// </summary>
	private int GetCurrentItemState() {
		UserData userData = DataClass.Instance.userData;
		ItemOriginalData currentItem = ItemOriginalData.GetItemOriginalData(currentTab, currentPage[TypeToTabNum(currentTab)]);
		
		if (currentItem == null) {
			return -1;	
		}
		
		return userData.GetCurrentItemState(currentItem.id);		
	}
	
	public void ButtonAct_TabSelect (int tabNum) {
		selectEffectObj.gameObject.SetActive(true);
		// buttonTransform is zero-based, so tab 1 places the selection effect on element 0.
		selectEffectObj.position = buttonTransform[tabNum - 1].position;
		
		currentTab = TabNumToType( tabNum );
		
		UpdateCurrentItem();
	}
	
	private void UpdateItemOpt() {
		ItemOriginalData currentItem = ItemOriginalData.GetItemOriginalData(currentTab, currentPage[TypeToTabNum(currentTab)]);
			
		// The option panel is shown only when the item has options. Slots beyond the item's option
		// count are initialised with null.
		if (currentItem.itemOption == null || currentItem.itemOption.Count == 0) {
			itemOptAnchor.SetActive(false);
		} else {
			itemOptAnchor.SetActive(true);
			
			for (int i = 0 ; i < itemOptSlot.Length ; ++i) {
				if (i < currentItem.itemOption.Count) {
					itemOptSlot[i].Init( currentItem.itemOption[i] );
				} else {
					itemOptSlot[i].Init ( null );
				}
			}
		}
	}
	
	private void UpdateCurrentItem() {
		ItemOriginalData currentItem = ItemOriginalData.GetItemOriginalData(currentTab, currentPage[TypeToTabNum(currentTab)]);
			
		// With no item at the current page, nothing is redrawn and the panel keeps its previous
		// content.
		if (currentItem == null) {
			return;	
		}
		
		// The character tab uses the hire wording and all other tabs use the buy wording.
		if (currentTab == ItemType.character) {
			useText.text = Localization.Get("enter");
			buyText.text = Localization.Get("hire");
			equippedText.text = Localization.Get("participating");
		} else {
			useText.text = Localization.Get("use");
			buyText.text = Localization.Get("buy");	
			equippedText.text = Localization.Get("equippedItem");	
		}
		
		equipShopObjControl.UpdateShopObj(currentItem);
		
		itemNameText.text = Localization.Get(currentItem.itemName);
		
		// During a sale, the main cost shows the discounted price from GetSaleCost. The
		// undiscounted cost is shown beside it unless the item's cost type is free.
		if (isSale) {
			if (currentItem.standardCost.type == DCCostType.free) {
				saleItemDescText.gameObject.SetActive(false);
			} else {
				saleItemDescText.gameObject.SetActive(true);
				saleItemDescText.Cost = currentItem.standardCost;	
			}
			
			itemCost.Cost = currentItem.standardCost.GetSaleCost(dcValue);
		} else {
			saleItemDescText.gameObject.SetActive(false);
			itemCost.Cost = currentItem.standardCost;
		}
		
		// After purchase, arrows show state tab 4, and arrows in state 2 show no tab (-1). Every
		// other item type shows the user data's state number directly.
		if (currentTab == ItemType.arrow) {
			if (DataClass.Instance.userData.purchasedItem.Contains(currentItem.id)) {
				stateTab.TabSelect(4);
			} else if (DataClass.Instance.userData.GetCurrentItemState(currentItem.id) == 2) {
				stateTab.TabSelect(-1);
			} else {
				stateTab.TabSelect(DataClass.Instance.userData.GetCurrentItemState(currentItem.id));
			}
		} else {
			stateTab.TabSelect(DataClass.Instance.userData.GetCurrentItemState(currentItem.id));
		}
		
		UpdateItemOpt();
		
		dotNavigator.UpdateDot(ItemOriginalData.GetItemList(currentTab).Count, currentPage[TypeToTabNum(currentTab)]);
	}
	
	/// <summary>
	/// Refreshes the equip room object and the equip room before restarting the room with "noAnim",
	/// then closes the shop object and this screen.
	/// </summary>
	private void BackEvent () {
		equipRoomObjControl.Refresh();
		GameObjectProvider.Instance.GetObject("equipRoom").GetComponent<EquipRoom>().Refresh();
		
		GameObjectProvider.Instance.StartupObject("equipRoom", "noAnim");
		GameObjectProvider.Instance.QuitObject ("equipShopObj");
		GameObjectProvider.Instance.QuitObject (this.gameObject);
	}
	
	public void ButtonAct_Back () {
		BackEvent();
	}
	
	public void ButtonAct_Next () {
		List<ItemOriginalData> itemList = ItemOriginalData.GetItemList(currentTab);
		
		// The page wraps around. With 4 items, page 3 advances to 4, which is out of range and
		// resets to 0.
		currentPage[TypeToTabNum(currentTab)]++;
		if (currentPage[TypeToTabNum(currentTab)] >= itemList.Count) {
			currentPage[TypeToTabNum(currentTab)] = 0;
		}
		
		UpdateCurrentItem();
	}
	
	public void ButtonAct_Prev () {
		List<ItemOriginalData> itemList = ItemOriginalData.GetItemList(currentTab);
		
		// With 4 items, page 0 steps to -1 and wraps to 3.
		currentPage[TypeToTabNum(currentTab)]--;
		if (currentPage[TypeToTabNum(currentTab)] < 0) {
			currentPage[TypeToTabNum(currentTab)] = itemList.Count - 1;
		}
		
		UpdateCurrentItem();
	}
	
	public void ButtonAct_Equip () {
		UserData userData = DataClass.Instance.userData;
		ItemOriginalData currentItem = ItemOriginalData.GetItemOriginalData(currentTab, currentPage[TypeToTabNum(currentTab)]);
		
		userData.EquipItem(currentItem.id);
		UpdateCurrentItem();
	}
	
	public void ButtonAct_Purchase () {
		UserData userData = DataClass.Instance.userData;
		ItemOriginalData currentItem = ItemOriginalData.GetItemOriginalData(currentTab, currentPage[TypeToTabNum(currentTab)]);
		
		// Both branches do the same work and differ only in the price charged. A false result from
		// ConsumeCost means the cost could not be paid, and the not-enough-credit popup then gets
		// the standard cost in both branches.
		if (isSale) {
			if (userData.ConsumeCost(currentItem.standardCost.GetSaleCost(dcValue))) {
				userData.purchasedItem.Add(currentItem.id);
				
				// Arrows are recorded as purchased but not equipped, while any other item is
				// equipped at once. The user data is saved right after the purchase rather than
				// only on disable.
				if (currentItem.itemType != ItemType.arrow) {
					userData.EquipItem(currentItem.id);
				}
				
				UpdateCurrentItem();
				DataClass.Instance.SaveUserData();
				
				GPAnalyticsManager.Instance.SendEvent("shop", "buy item", "item " + currentItem.id);
			} else {
				NotEnoughCredit.PopNotEnoughDig(currentItem.standardCost);
			}	
		} else {
			if (userData.ConsumeCost(currentItem.standardCost)) {
				userData.purchasedItem.Add(currentItem.id);
				
				if (currentItem.itemType != ItemType.arrow) {
					userData.EquipItem(currentItem.id);
				}
				
				UpdateCurrentItem();
				DataClass.Instance.SaveUserData();
				
				GPAnalyticsManager.Instance.SendEvent("shop", "buy item", "item " + currentItem.id);
			} else {
				NotEnoughCredit.PopNotEnoughDig(currentItem.standardCost);
			}
		}
	}
}
