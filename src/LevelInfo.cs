/*
 * Shows the current level number and its score multiplier, reading the level from the round data
 * of the active game mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfo : MonoBehaviour {
	public Text levelNumText;
	public Text levelBonusText;
	
	void OnEnable () {
		if (DataClass.Instance == null) {
			return;	
		}
		
		UpdateUI();
	}
	
	private void UpdateUI () {
		GameData gameData = DataClass.Instance.gameData;
		AppData appData = DataClass.Instance.appData;
		// currentLevel is zero-based, so level 2 is displayed as 3 and uses scoreBonusByLevel[2],
		// formatted with one decimal, as in "SCORE x 1.5". Each text may be left unassigned and is
		// then skipped. Modes other than these three write nothing.
		switch (gameData.gameMode) {
			case DCGameMode.single:
				if(levelNumText != null) {
					levelNumText.text = ((int)gameData.currentSingleRound.currentLevel + 1).ToString();
				}
				if(levelBonusText != null) {
					levelBonusText.text = string.Format("SCORE x {0:0.0}", appData.scoreBonusByLevel[(int)gameData.currentSingleRound.currentLevel]);	
				}
				break;
				
			case DCGameMode.dual:
				if(levelNumText != null) {
					levelNumText.text = ((int)gameData.currentDualRound.currentLevel + 1).ToString();
				}
				if(levelBonusText != null) {
					levelBonusText.text = string.Format("SCORE x {0:0.0}", appData.scoreBonusByLevel[(int)gameData.currentDualRound.currentLevel]);	
				}
				break;
				
			case DCGameMode.hunting:
				if(levelNumText != null) {
					levelNumText.text = ((int)gameData.currentHuntingRound.currentLevel + 1).ToString();
				}
				if(levelBonusText != null) {
					levelBonusText.text = string.Format("SCORE x {0:0.0}", appData.scoreBonusByLevel[(int)gameData.currentHuntingRound.currentLevel]);
				}
				break;
		}
	}
}
