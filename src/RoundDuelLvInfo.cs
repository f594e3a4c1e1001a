/*
 * Fills the dual-mode level panel with current wins against the wins needed, the one-based level
 * number and the score multiplier for that level. Any label left unassigned is skipped, so the
 * component also works in layouts with fewer labels. Nothing changes when no dual round is set.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class RoundDuelLvInfo : MonoBehaviour {

	public Text currentWinCountText;
	public Text reqWinNumText;
	public Text levelNumText;
	public Text scoreBonusText;

	void OnEnable(){

		if( DataClass.Instance == null ){ return; }

		UpdateUI();
	}

	private void UpdateUI(){

		DualRoundData roundData = DataClass.Instance.gameData.currentDualRound;
		AppData appData = DataClass.Instance.appData;

		if( roundData == null ){ return; }

		if( currentWinCountText != null ){
			// Level 9 and above are treated as the top level. The win count is left blank and the
			// requirement reads "MAX", so reqWinPerLevel is not read there.
			if( roundData.currentLevel < 9 )
				currentWinCountText.text = roundData.winNumber.ToString();
			else
				currentWinCountText.text = string.Empty;
		}
		if( reqWinNumText != null ){
			if( roundData.currentLevel < 9 )
				reqWinNumText.text = "/" + appData.reqWinPerLevel[roundData.currentLevel].ToString();
			else
				reqWinNumText.text = "MAX";
		}
		if( levelNumText != null ){
			levelNumText.text = (roundData.currentLevel + 1).ToString();
		}
		if( scoreBonusText != null ){
			// The multiplier is shown with one decimal, e.g. 1.5 becomes "SCORE x 1.5".
			scoreBonusText.text = string.Format("SCORE x {0:0.0}", appData.scoreBonusByLevel[roundData.currentLevel] );
		}
	}
}
