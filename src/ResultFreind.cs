/*
 * Shows the result of a match between friends. It copies the scores of friendVsType + 2 players,
 * ranks them with DCUtility.GetRankBlock and passes the scores to the stair display. It then shows
 * one points label per player and a winner mark on each entry whose rank block is 0.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class ResultFreind : MonoBehaviour {
	public GameObject[] winnerMarks;
	public RankStairDisplay stairDisplay;
	public Text[] scoreText;

	void OnEnable(){
		UpdateUI();
	}

	private void UpdateUI(){

		GameData gameData = DataClass.Instance.gameData;

		// The player count is friendVsType plus two, e.g. friendVsType 1 gives three players and
		// reads friendGameScore[0..2].
		int rankSize = gameData.friendVsType + 2;
		int[] scores = new int[rankSize];
		for( int i = 0; i < rankSize; i++ ){
			scores[i] = gameData.friendGameScore[i];
		}

		int[] rankBlock = DCUtility.GetRankBlock( scores );

		stairDisplay.Init( scores );

		// Every mark and label is hidden first, so slots left over from an earlier match with more
		// players do not stay visible.
		for( int i = 0; i < winnerMarks.Length; i++ ){
			winnerMarks[i].SetActive(false);
		}

		for( int i = 0; i < scoreText.Length; i++ ){
			scoreText[i].gameObject.SetActive(false);
		}

		// Indexes winnerMarks for every rankBlock entry, so winnerMarks must hold at least that
		// many objects. Score labels are only touched below rankSize.
		for( int i = 0; i < rankBlock.Length; i++ ){
			if( i < rankSize ){
				scoreText[i].gameObject.SetActive(true);
				scoreText[i].text = string.Format("{0}<size=12>pts</size>", gameData.friendGameScore[i]);
			}
			winnerMarks[i].SetActive( rankBlock[i] == 0 );
		}
	}

	private void BackEvent(){

		GameObjectProvider.Instance.GetFSM( "storyboard" ).SendEvent( "EXITGAME" );
	}

}
