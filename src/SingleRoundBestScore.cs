/*
 * Each time it is enabled, shows the current single round's best score with group separators and
 * no decimals. Nothing is written if DataClass has not been created.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class SingleRoundBestScore : MonoBehaviour {

	public Text bestScoreText;

	void OnEnable(){

		if( DataClass.Instance == null ){ return; }

		UpdateUI();
	}

	private void UpdateUI(){

		GameData gameData = DataClass.Instance.gameData;

		bestScoreText.text = gameData.currentSingleRound.bestScore.ToString("N0");
	}
}
