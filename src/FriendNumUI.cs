/*
 * Shows a player count with the localized format. A specificNum above zero is shown as it is;
 * otherwise friendVsType plus 2 is shown, so mode 0 reads 2 players.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendNumUI : MonoBehaviour {
	public Text friendText;
	
	public int specificNum;
	
	void OnEnable () {
		UpdateUI();
	}
	
	void OnLocalize () {
		UpdateUI();	
	}
	
	private void UpdateUI () {
		if (specificNum > 0) {
			friendText.text = string.Format (Localization.Get("playerNum"), specificNum);	
		} else {
			friendText.text = string.Format (Localization.Get("playerNum"), DataClass.Instance.gameData.friendVsType + 2);
		}
	}
}
