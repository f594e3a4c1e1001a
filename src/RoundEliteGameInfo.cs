/*
 * Each time it is enabled, shows the user's stored elite-target total, best and daily-best scores
 * with group separators. Unlike the result panel, it shows no score for the current game, and it
 * first stops any animation on this object.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class RoundEliteGameInfo : MonoBehaviour {

	public Text totalScoreText;
	public Text bestScoreText;
	public Text dailyScoreText;

	void OnEnable(){

		DCAnimation.Stop( gameObject ); 

		if( DataClass.Instance == null ){ return; }

		UpdateUI();
	}

	private void UpdateUI(){

		EliteTargetGameData userEliteData = DataClass.Instance.userData.eliteTargetGameData;

		totalScoreText.text = string.Format("{0:n0}", userEliteData.TotalScore);
		bestScoreText.text = string.Format("{0:n0}", userEliteData.BestScore);
		dailyScoreText.text = string.Format("{0:n0}", userEliteData.DailyBestScore);
	}
}
