/*
 * Signs in to or out of Google Play from one button and shows the state on a tab control: tab 0 is
 * connected, tab 1 is disconnected and tab 2 is signing in.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPLoginUI : MonoBehaviour {

	public DCTab loginState;
	
	void OnEnable(){
		LogResult(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED);
	}
	
	public void ButtonAct_Log(){
		// Presses are ignored while a connection attempt is still running.
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTING)
			return;
		
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			GooglePlayConnection.instance.disconnect();
			LogResult(false);
		}
		else {
			loginState.TabSelect(2);
			
			SocialManager.Instance.SignToSocialAction(LogResult);
		}	
	}
	
	void LogResult(bool loginFlag){
		if(loginFlag){
			loginState.TabSelect(0);
		} else {
			loginState.TabSelect(1);
		}
	}
}
