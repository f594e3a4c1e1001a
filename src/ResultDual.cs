/*
 * Runs the dual-mode result screen as a chain of count-up animations: standard score, then
 * bulls-eye bonus, then final score, then the trophy and level-up check. On enable it hides every
 * stage panel, sets whether the next-round button is shown, starts the chain and asks the rank
 * display, when one is found, to upload the score. Each stage stops whatever animation is on this
 * object before starting its own, and passes the next stage to DCAnimation as the completion
 * callback, so the callbacks alone fix the order. Every stage reads its numbers fresh from
 * DataClass.Instance.gameData.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class ResultDual : DCAnimateClose {

	public GameObject standardScore;
	public GameObject bullsScore;
	public GameObject levelBonus;
	public GameObject trophy;
	public GameObject newRecordMark;

	public Text scoreText;
	public Text standardScoreText;

	public GameObject levelUpMsg;
	public GameObject nextButton;

	private DualRoundData roundData;

	void OnEnable(){

		// Stopping before the null check halts any animation left on this object from an earlier
		// showing, even when the rest of the setup is skipped.
		DCAnimation.Stop( gameObject ); 

		if( DataClass.Instance == null ){ return; }

		Init( DataClass.Instance.gameData.currentDualRound );

		GameObject rankDisplay = GameObjectProvider.Instance.GetObject( "rankDisplay" );
		if( rankDisplay != null ){
			rankDisplay.GetComponent<RecordUIControl>().UploadScore();
		}
	}

	/// <summary>
	/// Resets the panel to its starting state so a re-enabled screen does not show stages or marks
	/// left from the last result.
	/// </summary>
	void Init( DualRoundData roundData ){

		this.roundData = roundData;

		standardScore.SetActive( false );
		bullsScore.SetActive( false );
		levelBonus.SetActive( false );
		trophy.SetActive( false );

		levelUpMsg.SetActive( false );
		newRecordMark.SetActive( false );

		scoreText.text = "0";

		// The next-round decision is made before the animation starts, so the button state is
		// already final while the score is still counting.
		TryUnlockNextRound();

		ShowStandardScore();
	}

	public void ShowStandardScore(){

		standardScore.SetActive( true );

		GameData gameData = DataClass.Instance.gameData;
		standardScoreText.text = gameData.playerData.allSetTotalScore.ToString("N0");

		DCAnimation.Stop( gameObject ); 

		// Counts from 0 up to allSetTotalScore. Each step calls UpdateScore to rewrite the label,
		// and ShowBullsBonus runs when the count ends.
		DCAnimation.AddCountAnim( gameObject, 0, (int)gameData.playerData.allSetTotalScore, 20, .3f,
			UpdateScore,
			ShowBullsBonus,
			true
		);

	}

	public void ShowBullsBonus(){

		GameData gameData = DataClass.Instance.gameData;

		// The bonus panel is shown only for at least one bulls-eye, but the count below still runs
		// when there are none, from a value to the same value.
		bullsScore.SetActive( (int)gameData.playerData.bullsEyeCount > 0 );

		DCAnimation.Stop( gameObject ); 

		// Each bulls-eye adds 10: a standard score of 500 with 3 bulls-eyes counts from 500 to
		// 530.
		DCAnimation.AddCountAnim( gameObject, 
			(int)gameData.playerData.allSetTotalScore,
			(int)gameData.playerData.allSetTotalScore + (int)gameData.playerData.bullsEyeCount * 10,
			20, .3f,
			UpdateScore,
			ShowFinalScore,
			true
		);
	}

	public void ShowFinalScore(){

		levelBonus.SetActive( true );
		GameData gameData = DataClass.Instance.gameData;

		// Built from the same fields as the end of ShowBullsBonus, so the final count starts where
		// the bonus count stopped.
		int scoreBeforeBonus = (int)gameData.playerData.allSetTotalScore + (int)gameData.playerData.bullsEyeCount * 10;

		DCAnimation.Stop( gameObject ); 

		DCAnimation.AddCountAnim( gameObject, 
			scoreBeforeBonus,
			gameData.GetFinalScore(),
			20, .3f,
			UpdateScore,
			TestLevelUp,
			true
		);

		// Uses >=, so a score that only ties bestScore also shows the new-record mark.
		if( gameData.GetFinalScore() >= gameData.currentDualRound.bestScore ){
			newRecordMark.SetActive( true );
		}
		else{
			newRecordMark.SetActive( false );
		}
	}

	/// <summary>
	/// N0 adds the current culture's group separators and no decimals, e.g. 12345 becomes "12,345"
	/// under an English culture.
	/// </summary>
	private void UpdateScore( long score ){

		scoreText.text = score.ToString("N0");
	}

	private void TestLevelUp(){

		trophy.SetActive( true );
		GameData gameData = DataClass.Instance.gameData;

		// The required win count comes from reqWinPerLevel, indexed by the current level. With 5
		// wins and a requirement of 5, the level-up message is shown.
		if( gameData.currentDualRound.winNumber >= DataClass.Instance.appData.reqWinPerLevel[gameData.currentDualRound.currentLevel] ){
			levelUpMsg.SetActive( true );
		}
		else{
			levelUpMsg.SetActive( false );
		}
	}

	private void TryUnlockNextRound(){

		GameData gameData = DataClass.Instance.gameData;
		// On the season's last round, the button appears only if gameData.TryUnlockNextRound()
		// returns true.
		if( gameData.currentRoundNum >= gameData.GetCurrentSeasonRoundSize() - 1 ){
			nextButton.SetActive( DataClass.Instance.gameData.TryUnlockNextRound() );

			// last round
		}
		else if( gameData.currentDualSeason.roundInfo[gameData.currentRoundNum+1].isUnlocked ){
			nextButton.SetActive( true );
		}
		else{
			// The next round is still locked here, so an unlock is attempted only when
			// JudgeShotResult() returns 1. Otherwise the button stays hidden.
			if( DataClass.Instance.JudgeShotResult() == 1 ){
				nextButton.SetActive( DataClass.Instance.gameData.TryUnlockNextRound() );
			}
			else{
				nextButton.SetActive( false );
			}
		}
	}

	/// <summary>
	/// Leaves the game by sending EXITGAME to the storyboard FSM.
	/// </summary>
	private void BackEvent(){

		GameObjectProvider.Instance.GetFSM( "storyboard" ).SendEvent( "EXITGAME" );
	}
}
