/*
 * Runs the hunting-mode result screen as the same count-up chain on playerAnimalData: standard
 * score, bulls-eye bonus, final score, then the mission check. Init resets all panels, shows the
 * round number and sets the next-round button before the chain starts. Each stage stops the
 * current animation on this object and passes the next stage to DCAnimation as its completion
 * callback. The level-up message is a DCTab: Init sets it to -1, and the mission check selects 0
 * or 1. The rank display, when one is found, is asked to upload the score.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class ResultHunting : DCAnimateClose {

	public GameObject standardScore;
	public GameObject bullsScore;
	public GameObject levelBonus;
	public GameObject newRecordMark;

	public Text roundNumText;
	public Text scoreText;
	public Text standardScoreText;

	public DCTab levelUpMsg;
	public GameObject nextButton;

	private HuntingRoundData roundData;

	void OnEnable(){

		// Stopping before the null check halts any animation left on this object from an earlier
		// showing.
		DCAnimation.Stop( gameObject ); 

		if( DataClass.Instance == null ){ return; }

		Init( DataClass.Instance.gameData.currentHuntingRound );

		GameObject rankDisplay = GameObjectProvider.Instance.GetObject( "rankDisplay" );
		if( rankDisplay != null ){
			rankDisplay.GetComponent<RecordUIControl>().UploadScore();
		}
	}

	void Init( HuntingRoundData roundData ){

		this.roundData = roundData;

		standardScore.SetActive( false );
		bullsScore.SetActive( false );
		levelBonus.SetActive( false );
		levelUpMsg.TabSelect(-1);
		newRecordMark.SetActive( false );

		scoreText.text = "0";
		// roundNumber is zero-based, so round 0 is shown as "1".
		roundNumText.text = (roundData.roundNumber+1).ToString();

		TryUnlockNextRound();

		ShowStandardScore();
	}

	public void ShowStandardScore(){

		standardScore.SetActive( true );

		GameData gameData = DataClass.Instance.gameData;
		standardScoreText.text = gameData.playerAnimalData.GetTotalScore( 10 ).ToString("N0");

		DCAnimation.Stop( gameObject ); 

		// Counts from 0 up to GetTotalScore(10). Each step updates the label through UpdateScore,
		// and ShowBullsBonus runs at the end.
		DCAnimation.AddCountAnim( gameObject, 0, gameData.playerAnimalData.GetTotalScore( 10 ), 20, .3f,
			UpdateScore,
			ShowBullsBonus,
			true
		);
	}

	public void ShowBullsBonus(){

		GameData gameData = DataClass.Instance.gameData;

		bullsScore.SetActive( (int)gameData.playerAnimalData.bullsEyeCount > 0 );

		DCAnimation.Stop( gameObject ); 

		// Adds 10 per bulls-eye on top of GetTotalScore(10): 400 with 2 bulls-eyes counts from 400
		// to 420.
		DCAnimation.AddCountAnim( gameObject, 
			gameData.playerAnimalData.GetTotalScore( 10 ),
			gameData.playerAnimalData.GetTotalScore( 10 ) + (int)gameData.playerAnimalData.bullsEyeCount * 10,
			20, .3f,
			UpdateScore,
			ShowFinalScore,
			true
		);
	}

	public void ShowFinalScore(){

		levelBonus.SetActive( true );
		GameData gameData = DataClass.Instance.gameData;

		// The start of the final count is taken from allSetTotalScore plus 10 per bulls-eye.
		int scoreBeforeBonus = (int)gameData.playerAnimalData.allSetTotalScore + (int)gameData.playerAnimalData.bullsEyeCount * 10;

		DCAnimation.Stop( gameObject ); 

		DCAnimation.AddCountAnim( gameObject, 
			scoreBeforeBonus,
			gameData.GetFinalScore(),
			20, .3f,
			UpdateScore,
			TestLevelUp,
			true
		);

		// Uses >=, so tying the round's bestScore also shows the record mark.
		if( gameData.GetFinalScore() >= gameData.currentHuntingRound.bestScore ){
			newRecordMark.SetActive( true );
		}
		else{
			newRecordMark.SetActive( false );
		}
	}

	/// <summary>
	/// N0 gives group separators and no decimals.
	/// </summary>
	private void UpdateScore( long score ){

		scoreText.text = score.ToString("N0");
	}

	private void TestLevelUp(){

		GameData gameData = DataClass.Instance.gameData;

		// The mission counts as cleared once the bulls-eye count reaches missionNumber. Level 9 or
		// higher selects tab 1 and lower levels select tab 0. When the mission is not cleared, the
		// tab stays at -1 from Init.
		if( gameData.playerAnimalData.bullsEyeCount >= gameData.currentHuntingRound.missionNumber ){
			if(gameData.currentHuntingRound.currentLevel >= 9){
				levelUpMsg.TabSelect(1);
			}else{
				levelUpMsg.TabSelect(0);
			}
		}
	}

	private void TryUnlockNextRound(){

		GameData gameData = DataClass.Instance.gameData;
		// On the season's last round, the button is hidden and no unlock is attempted.
		if( gameData.currentRoundNum >= gameData.GetCurrentSeasonRoundSize() - 1 ){
			nextButton.SetActive( false );
		}
		else if( gameData.currentHuntingSeason.roundInfo[gameData.currentRoundNum+1].isUnlock ){
			nextButton.SetActive( true );
		}
		else{
			// The next round is locked, so an unlock is attempted only when JudgeShotResult()
			// returns 2.
			if( DataClass.Instance.JudgeShotResult() == 2 ){
				nextButton.SetActive( DataClass.Instance.gameData.TryUnlockNextRound() );
			}
			else{
				nextButton.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Sends EXITGAME to the storyboard FSM to leave the game.
	/// </summary>
	private void BackEvent(){

		GameObjectProvider.Instance.GetFSM( "storyboard" ).SendEvent( "EXITGAME" );
	}
}
