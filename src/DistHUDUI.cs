/*
 * When enabled, shows the current target's z position, rounded to a whole number, followed by "M".
 */
using UnityEngine;
using UnityEngine.UI;

public class DistHUDUI : MonoBehaviour {
	
	public Text distText;

	// Use this for initialization
	void OnEnable(){
		if(DataClass.Instance == null) return;
		
		UpdateUI();
	}
	
	void UpdateUI(){
		// With no target set, the text stays unchanged.
		if(DataClass.Instance.gameData.currentTarget == null) return;
		
		distText.text = DataClass.Instance.gameData.currentTarget.position.z.ToString("0") + "M";
	}
}
