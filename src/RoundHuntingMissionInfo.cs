/*
 * Keeps the hunting mission panel current during play. While enabled, UpdateUI is subscribed to
 * playerAnimalData.OnScoreChange, so each score change rewrites the round's bulls-eye count and
 * mission target, the one-based level and the level's score multiplier. Labels left unassigned are
 * skipped.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class RoundHuntingMissionInfo : MonoBehaviour {

	public Text currentBullseyeCountText;
	public Text reqBullseyeNumText;
	public Text levelNumText;
	public Text scoreBonusText;
	public string splitString = string.Empty;

	void OnEnable(){

		if( DataClass.Instance == null ){ return; }

		// This is paired with the removal in OnDisable, so a hidden panel gets no updates and
		// repeated enables do not stack handlers.
		DataClass.Instance.gameData.playerAnimalData.OnScoreChange.OnAction += UpdateUI;

		UpdateUI();
	}

	void OnDisable(){

		if( DataClass.Instance == null ){ return; }

		DataClass.Instance.gameData.playerAnimalData.OnScoreChange.OnAction -= UpdateUI;
	}


	private void UpdateUI(){

		HuntingRoundData roundData = DataClass.Instance.gameData.currentHuntingRound;
		AppData appData = DataClass.Instance.appData;

		if( roundData == null ){ return; }

		if( currentBullseyeCountText != null ){
			// The count shown comes from the round's lastBullseyeCount, not from playerAnimalData.
			currentBullseyeCountText.text = roundData.lastBullseyeCount.ToString();
		}
		if( reqBullseyeNumText != null ){
			// splitString is placed before the target, e.g. "/" with missionNumber 5 shows "/5".
			reqBullseyeNumText.text = splitString + roundData.missionNumber.ToString();
		}
		if( levelNumText != null ){
			levelNumText.text = (roundData.currentLevel + 1).ToString();
		}
		if( scoreBonusText != null ){
			scoreBonusText.text = string.Format("SCORE x {0:0.0}", appData.scoreBonusByLevel[roundData.currentLevel] );
		}
	}
}
