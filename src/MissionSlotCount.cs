/*
 * Lights one star per cleared mission of the current single round, refreshing on every mission
 * step change while enabled.
 */
using UnityEngine;

public class MissionSlotCount : MonoBehaviour {
	public Transform[] missionStar;
	
	void OnEnable () {
		if (DataClass.Instance == null) {
			return;	
		}
		
		DataClass.Instance.gameData.OnMissionStepChange.OnAction += UpdateUI;
		UpdateUI();
	}
	
	void OnDisable () {
		if (DataClass.Instance == null) {
			return;	
		}
		
		DataClass.Instance.gameData.OnMissionStepChange.OnAction -= UpdateUI;
	}
	
	private void UpdateUI () {
		GameData gameData = DataClass.Instance.gameData;
		
		if (gameData.gameMode == DCGameMode.single) {
			int clearMissionCount = gameData.currentSingleRound.GetClearMissionCount();
			
			for (int i = 0 ; i < missionStar.Length ; ++i) {
				// With 2 cleared missions, stars 0 and 1 are shown and the rest are hidden. In
				// other modes the stars are left unchanged.
				missionStar[i].gameObject.SetActive(i < clearMissionCount);
			}
		}
	}
}
