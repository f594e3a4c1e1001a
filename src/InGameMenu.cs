/*
 * Fills the in-game menu with an info tab chosen by game mode, the round label, five item option
 * slots and a range overrun notice. While enabled it subscribes to the equip change event so the
 * option slots refresh, and it unsubscribes on disable. The pause button and BackEvent open the
 * pause screen that fits the mode and the bonus state.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenu : MonoBehaviour {
	public DCTab infoTab;
	public Text roundText;
	
	public ItemOptSlot[] optionSlot;
	
	public GameObject rangeOverAnchor;
	public Text rangeOverText;
	
	void OnEnable () {
		if (DataClass.Instance == null) {
			return;	
		}
		
		// Bonus rounds in single and hunting clear the info tab with -1, and dual always uses tab
		// 1. Any other mode leaves the tab as it was.
		switch (DataClass.Instance.gameData.gameMode) {
			case DCGameMode.single:
				infoTab.TabSelect(DataClass.Instance.IsBonusRound() ? -1 : 0);
				break;
				
			case DCGameMode.dual:
				infoTab.TabSelect(1);
				break;
				
			case DCGameMode.hunting:
				infoTab.TabSelect(DataClass.Instance.IsBonusRound() ? -1 : 2);
				break;
		}
		
		DataClass.Instance.gameData.OnItemEquipChange.OnAction += UpdateOptionSlot;
		
		// Season and round numbers are zero-based, so season 0, round 2 reads as "1-3".
		roundText.text = string.Format("{0} {1}-{2}", Localization.Get("round"), DataClass.Instance.gameData.currentSeasonNum+1, DataClass.Instance.gameData.currentRoundNum+1);
		
		UpdateOptionSlot();
		UpdateRangeOver();
	}
	
	void OnDisable () {
		if (DataClass.Instance == null) {
			return;	
		}
		
		DataClass.Instance.gameData.OnItemEquipChange.OnAction -= UpdateOptionSlot;
	}
	
	public void Refresh () {
		UpdateOptionSlot();
	}
	
	/// <summary>
	/// A slot gets null when its final option is missing or has amount 0. The ExtendArrow slot is
	/// always null in dual mode.
	/// </summary>
	private void UpdateOptionSlot () {
		GameData gameData = DataClass.Instance.gameData;
		
		ItemOptionData optData = gameData.GetFinalOption(ItemOptionType.BullsShot);
		optionSlot[0].Init ( optData == null || optData.amount == 0 ? null : optData );
		
		optData = gameData.GetFinalOption(ItemOptionType.WindDecrease);
		optionSlot[1].Init ( optData == null || optData.amount == 0 ? null : optData );
		
		optData = gameData.GetFinalOption(ItemOptionType.ShakeDecrease);
		optionSlot[2].Init ( optData == null || optData.amount == 0 ? null : optData );
		
		if (DataClass.Instance.gameData.gameMode != DCGameMode.dual) {
			optData = gameData.GetFinalOption(ItemOptionType.ExtendArrow);
			optionSlot[3].Init ( optData == null || optData.amount == 0 ? null : optData );
		} else {
			optionSlot[3].Init ( null );
		}
		
		optData = gameData.GetFinalOption(ItemOptionType.AimTimeExtend);
		optionSlot[4].Init ( optData == null || optData.amount == 0 ? null : optData );
	}
	
	private void UpdateRangeOver () {
		int finalOptionAmt = DataClass.Instance.gameData.GetFinalOptionAmt(ItemOptionType.Range);
		
		// The notice appears when the target's rounded z distance is at least the range option
		// plus 1, and it shows the excess. A target at 57.4 with range 50 rounds to 57, which is
		// at least 51, and shows 7m.
		if (Mathf.RoundToInt(DataClass.Instance.gameData.currentTarget.position.z) >= finalOptionAmt + 1) {
			rangeOverAnchor.SetActive(true);
			rangeOverText.text = string.Format("{0}m", Mathf.RoundToInt(DataClass.Instance.gameData.currentTarget.position.z - finalOptionAmt));
		} else {
			rangeOverAnchor.SetActive(false);
		}
	}
	
	public void ButtonAct_Pause () {
		switch (DataClass.Instance.gameData.gameMode) {
			case DCGameMode.single:
				if (DataClass.Instance.IsBonusRound()) {
					GameObjectProvider.Instance.StartupObject ("pauseBonus", null);
				} else {
					GameObjectProvider.Instance.StartupObject ("pauseSingle", null);
				}
				break;
				
			case DCGameMode.dual:
				GameObjectProvider.Instance.StartupObject ("pauseDuel", null);
				break;
				
			case DCGameMode.hunting:
				if (DataClass.Instance.IsBonusRound()) {
					GameObjectProvider.Instance.StartupObject ("pauseBonus", null);
				} else {
					GameObjectProvider.Instance.StartupObject ("pauseHunting", null);
				}
				break;
		}
	}
	
	/// <summary>
	/// The back action is handled as a pause request.
	/// </summary>
	private void BackEvent () {
		ButtonAct_Pause();
	}
}
