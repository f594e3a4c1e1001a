/*
 * Sets the dual-mode round info panel by level. At level 9 or above the trophy is hidden and
 * message tab 1 is selected. Below that the trophy is shown and tab 0 is selected. The ad button
 * is hidden while IsEnlargerBonusTime() is true. Refresh lets other code re-run this after the
 * state changes.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class RoundInfoDuel : MonoBehaviour {

	private const string UNITY_AD_EDITOR = "rewardedVideoZone";
	private const string UNITY_AD = "reward";

	public DCTab msgTab;
	public GameObject trophyObj;

	public GameObject adBtn;

	void OnEnable(){
		
		if( DataClass.Instance == null ){ return; }

		UpdateUI();
	}

	public void Refresh(){
		UpdateUI();
	}

	/// <summary>
	/// Returns the ad placement name: one value in the Unity editor and another in a build.
	/// </summary>
	string UnityAD_ID(){
		if( UnityEngine.Application.isEditor ){
			return UNITY_AD_EDITOR;
		}else{
			return UNITY_AD;
		}
	}

	private void UpdateUI(){

		GameData gameData = DataClass.Instance.gameData;

		if( gameData.currentDualRound.currentLevel >= 9 ){
			trophyObj.SetActive( false );
			msgTab.TabSelect(1);
		}else{
			trophyObj.SetActive( true );
			msgTab.TabSelect(0);
		}
		if( DataClass.Instance.IsEnlargerBonusTime() ){
			adBtn.SetActive( false );
		}else{
			adBtn.SetActive( true );
		}
	}
}
