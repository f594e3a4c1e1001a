/*
 * Shows one display slot per player in a match between friends and narrows the layout spacing as
 * the player count grows.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class RoundInfoFriend : MonoBehaviour {

	public GameObject[] displayObj;
	public HorizontalLayoutGroup horLayout;

	void OnEnable(){
		
		UpdateInfo();
	}

	private void UpdateInfo(){

		GameData gameData = DataClass.Instance.gameData;

		// friendVsType + 2 players, e.g. 2 gives 4 slots.
		int playerNum = gameData.friendVsType + 2;
		for( int i = 0; i < displayObj.Length; i++ ){
			displayObj[i].SetActive( i < playerNum );
		}

		// Spacing is 40 minus 10 per player: 2 players give 20, and 4 give 0.
		horLayout.spacing = 40 - playerNum * 10;
	}
}
