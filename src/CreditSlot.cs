/*
 * Keeps the credit counter equal to the user's coin count by subscribing to the coin-change event
 * while enabled.
 */
using UnityEngine;
using DigitalRubyShared;

public class CreditSlot : MonoBehaviour {
	
	public DCNumberCounting credit;
	
	void OnEnable(){
		if(DataClass.Instance == null) return;

		DataClass.Instance.userData.OnCoinNumChange.OnAction += UpdateCredit;
		// Shows the current value at once instead of waiting for the next change event.
		UpdateCredit(DataClass.Instance.userData.CoinNum);
	}
	
	void OnDisable(){
		if(DataClass.Instance == null) return;
		
		DataClass.Instance.userData.OnCoinNumChange.OnAction -= UpdateCredit;
	}
	
	void UpdateCredit(int coinNum){
		credit.Val = coinNum;
	}
}
