/*
 * When enabled, shows the current hunting round's level, one-based, and its score multiplier from
 * appData.scoreBonusByLevel with one decimal. Labels left unassigned are skipped, and nothing is
 * written when there is no current hunting round.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class RoundHuntingLvInfo : MonoBehaviour {

	public Text levelNumText;
	public Text scoreBonusText;

	void OnEnable(){

		if( DataClass.Instance == null ){ return; }

		UpdateUI();
	}

	private void UpdateUI(){

		HuntingRoundData roundData = DataClass.Instance.gameData.currentHuntingRound;
		AppData appData = DataClass.Instance.appData;

		if( roundData == null ){ return; }

		if( levelNumText != null ){
			levelNumText.text = (roundData.currentLevel + 1).ToString();
		}
		if( scoreBonusText != null ){
			scoreBonusText.text = string.Format("SCORE x {0:0.0}", appData.scoreBonusByLevel[roundData.currentLevel] );
		}
	}
}
