/*
 * Shows the three missions of the current single round, each with a completion star and a
 * description. The missions refresh whenever the mission step event fires while enabled. Outside
 * single mode the slot does not set itself up.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionSlot : MonoBehaviour {
	public Transform[] missionCompleteStar;
	public Text[] missionDescText;
	
	private SingleRoundData roundData;
	
	void OnEnable () {
		if (DataClass.Instance == null) {
			return;
		}
		
		if (DataClass.Instance.gameData.gameMode != DCGameMode.single) {
			return;	
		}
		
		roundData = DataClass.Instance.gameData.currentSingleRound;
		
		DataClass.Instance.gameData.OnMissionStepChange.OnAction += UpdateMission;
		UpdateMission();
	}
	
	void OnDisable () {
		if (DataClass.Instance == null) {
			return;
		}
		
		DataClass.Instance.gameData.OnMissionStepChange.OnAction -= UpdateMission;
	}
	
	private void UpdateMission () {
		for (int i = 0 ; i < 3 ; ++i) {
			MissionData mission = roundData.missonInfo[i];
			
			// Star or text arrays shorter than three, and unassigned entries, are skipped. The
			// round data is still read for all three missions.
			if (missionCompleteStar.Length > i && missionCompleteStar[i] != null) {
				missionCompleteStar[i].gameObject.SetActive(mission.isClear);
			}
			
			if (missionDescText.Length > i && missionDescText[i] != null) {
				missionDescText[i].text = mission.GetMissionDesc();
			}
		}
	}
}
