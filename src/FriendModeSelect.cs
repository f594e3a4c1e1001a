/*
 * Stores the chosen friend mode number and sends SELECT to the game control state machine.
 */
using UnityEngine;

public class FriendModeSelect : MonoBehaviour {
	public void ButtonAct_Select (int modeNum) {
		DataClass.Instance.gameData.friendVsType = modeNum;
		
		GameControl.Instance.fsm.SendEvent("SELECT");	
	}
}
