/*
 * Fills five option slots with the final BullsShot, WindDecrease, ShakeDecrease, ExtendArrow and
 * AimTimeExtend values. The slots refresh on enable, on Refresh, and whenever the item-equip event
 * fires while this object is enabled.
 */
using UnityEngine;

public class InGameMenuEliteTargetUI : MonoBehaviour {

	public ItemOptSlot[] optionSlot;
	
	void OnEnable() {
		if (DataClass.Instance == null) return;
		
		DataClass.Instance.gameData.OnItemEquipChange.OnAction += UpdateOptionSlot;
		UpdateOptionSlot();
	}
	
	void OnDisable() {
		if (DataClass.Instance == null) return;
		
		DataClass.Instance.gameData.OnItemEquipChange.OnAction -= UpdateOptionSlot;
	}
	
	public void Refresh()
    {    
        UpdateOptionSlot();
    }
	
	void UpdateOptionSlot() {
		GameData gameData = DataClass.Instance.gameData;
		ItemOptionData optData = gameData.GetFinalOption(ItemOptionType.BullsShot);
		// An option that is missing, or whose amount truncates to 0 (for example 0.7), sends null
		// to its slot instead of the data.
		optionSlot[0].Init(optData == null || (int)optData.amount == 0 ? null : optData);
		
		optData = gameData.GetFinalOption(ItemOptionType.WindDecrease);
		optionSlot[1].Init(optData == null || (int)optData.amount == 0 ? null : optData);
		
		optData = gameData.GetFinalOption(ItemOptionType.ShakeDecrease);
		optionSlot[2].Init(optData == null || (int)optData.amount == 0 ? null : optData);
		
		// ExtendArrow is never shown in dual, elite or friend mode; slot 3 receives null in those
		// modes.
		if (DataClass.Instance.gameData.gameMode != DCGameMode.dual && DataClass.Instance.gameData.gameMode != DCGameMode.elite && DataClass.Instance.gameData.gameMode != DCGameMode.friend) {
			optData = gameData.GetFinalOption(ItemOptionType.ExtendArrow);
			optionSlot[3].Init(optData == null || (int)optData.amount == 0 ? null : optData);
		} else {
			optionSlot[3].Init(null);
		}
		
		optData = gameData.GetFinalOption(ItemOptionType.AimTimeExtend);
		optionSlot[4].Init(optData == null || (int)optData.amount == 0 ? null : optData);		
	}

	void BackEvent()
    { 
        // Back opens the elite-target pause object.
        GameObjectProvider.Instance.StartupObject("pauseEliteTarget");
    }
}
