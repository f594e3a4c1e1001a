/*
 * When enabled, fills the game-over texts from DataClass: the final score, the coins earned this
 * game with a plus sign, and the total coin balance with thousands separators.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverSingle : MonoBehaviour {
	
	public Text scoreText;
	public Text coinText;
	public Text bonusCoinText;
	
	void OnEnable(){
		if (DataClass.Instance == null) return;
		
		Init();
	}
	
	void Init(){
		scoreText.text = DataClass.Instance.gameData.GetFinalScore().ToString();
		bonusCoinText.text = string.Format("+{0}", DataClass.Instance.gameData.getCoinInGame);
		coinText.text = DataClass.Instance.userData.CoinNum.ToString("n0");
	}
	
	void BackEvent()
	{
		// Asks the storyboard FSM to leave the game.
		GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("EXITGAME");
	}
}
