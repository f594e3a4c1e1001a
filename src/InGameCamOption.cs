/*
 * Shows and toggles the flight animation setting during play.
 */
using UnityEngine;

public class InGameCamOption : MonoBehaviour {
	public DCTabSelect camOpTab;
	
	void OnEnable () {
		if (DataClass.Instance == null) {
			return;	
		}
		
		UpdateUI();
	}
	
	private void UpdateUI () {
		// In single and hunting bonus rounds the tab is cleared with -1. Otherwise tab 0 means a
		// flyAnimDisplay value above zero and tab 1 means zero or below.
		switch (DataClass.Instance.gameData.gameMode) {
			case DCGameMode.single:
			case DCGameMode.hunting:
				if (DataClass.Instance.IsBonusRound()) {
					camOpTab.TabSelect(-1);
				} else {
					camOpTab.TabSelect(SettingData.Instance.flyAnimDisplay > 0 ? 0 : 1);
				}
				break;
				
			default:
				camOpTab.TabSelect(SettingData.Instance.flyAnimDisplay > 0 ? 0 : 1);
				break;
		}
	}
	
	public void ButtonAct_Toggle () {
		// The toggle writes 1 or 0, saves the setting, and then redraws.
		SettingData.Instance.flyAnimDisplay = SettingData.Instance.flyAnimDisplay > 0 ? 0 : 1;
		SettingData.Instance.SaveSetting();
		
		UpdateUI();
	}
}
