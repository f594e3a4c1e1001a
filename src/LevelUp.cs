/*
 * Plays a level-up panel that reveals stars for the level reached in the active game mode, and
 * shows the one-based round number when a round text is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUp : DCAnimateClose {
	public Transform starCollectAnchor;
	public Text roundText;
	
	void OnEnable () {
		// Stops any animation left on this object before a new count starts.
		DCAnimation.Stop(this.gameObject);
		
		UpdateUI();
	}
	
	private void UpdateUI () {
		GameData gameData = DataClass.Instance.gameData;
		AppData appData = DataClass.Instance.appData;
		
		int levelNum = 0;
		switch (gameData.gameMode) {
			case DCGameMode.single:
				levelNum = (int)gameData.currentSingleRound.currentLevel;
				break;
				
			case DCGameMode.dual:
				levelNum = (int)gameData.currentDualRound.currentLevel;
				break;
				
			case DCGameMode.hunting:
				levelNum = (int)gameData.currentHuntingRound.currentLevel;
				break;
		}
		
		if(roundText != null) {
			roundText.text = (gameData.currentRoundNum + 1).ToString();
		}
		
		// Every star is hidden first so the count can reveal them one at a time.
		for (int i = 0 ; i < starCollectAnchor.childCount ; ++i) {
			starCollectAnchor.GetChild(i).gameObject.SetActive(false);	
		}
		
		// The duration 0.1 + 0.1 × levelNum grows with the level, for example 0.3 for level 2.
		// Each counted value reaches UpdateLevelStar as a child index of the star anchor.
		DCAnimation.AddCountAnim(this.gameObject, 0, levelNum, levelNum + 1, 0.1f + levelNum * 0.1f, UpdateLevelStar, null, true);
	}
	
	private void UpdateLevelStar (long starIndex) {
		starCollectAnchor.GetChild((int)starIndex).gameObject.SetActive(true);	
	}
}
