/*
 * Fills the elite-target result panel when it is enabled. It shows this game's score next to the
 * user's stored total, all-time best and daily best, and turns on the new-best marks. It then asks
 * the rank display, when one is found, to upload the score, and calls ScoreUpload. There is no
 * count animation here. The Stop call only clears whatever animation is already on this object.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class ResultEliteTarget : MonoBehaviour {

	public Text scoreText;
	public Text totalScoreText;
	public Text bestScoreText;
	public Text dailyScoreText;

	public GameObject newDailyBestScoreObj;
	public GameObject newAllTimeBestScoreObj;

	void OnEnable(){

		DCAnimation.Stop( gameObject ); 

		if( DataClass.Instance == null ){ return; }

		UpdateUI();

		GameObject rankDisplay = GameObjectProvider.Instance.GetObject( "rankDisplay" );
		if( rankDisplay != null ){
			rankDisplay.GetComponent<RecordUIControl>().UploadScore();
		}

		ScoreUpload.Instance.UploadScore( 3 );
	}

	private void UpdateUI(){

		EliteTargetGameData userEliteData = DataClass.Instance.userData.eliteTargetGameData;
		GameData gameData = DataClass.Instance.gameData;

		// All four labels use the n0 format, which adds group separators and drops decimals.
		scoreText.text = string.Format("{0:n0}", gameData.EliteTargetScore);
		totalScoreText.text = string.Format("{0:n0}", userEliteData.TotalScore);
		bestScoreText.text = string.Format("{0:n0}", userEliteData.BestScore);
		dailyScoreText.text = string.Format("{0:n0}", userEliteData.DailyBestScore);
		// A new best is found by equality with the stored value. The mark is shown whenever this
		// game's score matches the daily best, which includes matching an earlier equal score.
		newDailyBestScoreObj.SetActive( gameData.EliteTargetScore == userEliteData.DailyBestScore );
		newAllTimeBestScoreObj.SetActive( gameData.EliteTargetScore == userEliteData.BestScore );
	}
}
