/*
 * Shows the distance to the current target and how far it lies beyond the targeting range granted
 * by item options. The final options are recomputed first, so the range matches the current
 * equipment. When the target is out of range, a localized message and a bar sized to the share of
 * the distance past the range are shown.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class RoundInfoDist : MonoBehaviour {

	public Text distText;
	public Text overText;
	public Image overGaugeImage;

	void OnEnable(){
		
		if( DataClass.Instance == null ){ return; }

		UpdateUI();
	}

	private void UpdateUI(){

		GameData gameData = DataClass.Instance.gameData;

		DataClass.Instance.UpdateFinalOption();
		int targetingRange = gameData.GetFinalOptionAmt( ItemOptionType.Range );

		distText.text = string.Format("{0:0}m", gameData.currentTarget.position.z);
		
		// Rounded distance is compared with range + 1. With range 30, z 30.4 rounds to 30 and
		// counts as in range, while z 30.6 rounds to 31 and shows the over-range message.
		if( Mathf.RoundToInt( gameData.currentTarget.position.z ) < targetingRange + 1 ){
			overText.text = string.Empty;
			overGaugeImage.rectTransform.sizeDelta = new Vector2( 0, overGaugeImage.rectTransform.sizeDelta.y );
		}
		else{
			overText.text = string.Format(Localization.Get("overRange"), Mathf.RoundToInt( gameData.currentTarget.position.z - targetingRange ));
			// The bar shows the fraction of the distance that lies past the range, clamped to at
			// least 0.06 so a small overshoot stays visible. z 40 with range 30 gives 0.25, a
			// width of about 53.1.
			float ratio = Mathf.Clamp( (gameData.currentTarget.position.z - targetingRange)/gameData.currentTarget.position.z, 0.06f, 1f );
			overGaugeImage.rectTransform.sizeDelta = new Vector2( ratio * 212.3f, overGaugeImage.rectTransform.sizeDelta.y );
		}
	}
}
