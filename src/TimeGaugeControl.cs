/*
 * Runs the aiming time gauge. On enable it sets the full time to maxTime plus the whole-number
 * part of the AimTimeExtend amount. Each frame it drains the fill, turns the gauge from 0 toward
 * -180 degrees, blends through gaugeColor and blinks in the last three seconds. When the fill
 * reaches zero it calls bmc.Fire once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeGaugeControl : MonoBehaviour {

	public BowMoveControl bmc;
	
	public float maxTime;
	public Image gauge;
	public Color[] gaugeColor;
	
	public float blinkStartTime;
	public AnimationCurve blinkAnimCurve;
	
	private	float time;
	private bool isStart;
	
	private Transform guageTrans;
	private float fullTime;
	
	private int currentColorIndex;
	private float currentColorLerp;
	
	// Use this for initialization
	void OnEnable () {
		if(DataClass.Instance == null) return;
		
		isStart = true;
		gauge.fillAmount = 1;
		time = 0;
		guageTrans = gauge.transform;
		
		gauge.color = gaugeColor[0];
		gauge.gameObject.SetActive(true);
		
		fullTime = maxTime + (int)DataClass.Instance.userData.GetFinalItemOptionAmount(ItemOptionType.AimTimeExtend).amount;
		
		blinkStartTime = fullTime - 3;
	}
	
	void OnDisable()
	{
		isStart = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isStart){
			time += Time.deltaTime;
			gauge.fillAmount = (fullTime - time) / fullTime;
			
			guageTrans.localEulerAngles = new Vector3(0,0,Mathf.Lerp(-180, 0, gauge.fillAmount));
			
			// Time is mapped onto the color list. With 3 colors, fullTime 10 and time 7.5, the
			// position is 1.5, so the index is 2 and the color is blended halfway between colors 1
			// and 2.
			currentColorIndex = Mathf.CeilToInt(time / (fullTime) * (gaugeColor.Length-1));
			
			if(currentColorIndex > 0 && currentColorIndex < gaugeColor.Length){
				gauge.color = Color.Lerp(gaugeColor[currentColorIndex-1], gaugeColor[currentColorIndex], (time / fullTime * (gaugeColor.Length-1)) % 1.0f);
			}
			
			if(time > blinkStartTime){
				// During the blink phase the gauge is visible only while the curve is at least 1.
				gauge.gameObject.SetActive(blinkAnimCurve.Evaluate(time - blinkStartTime) >= 1);
			}
			
			if(gauge.fillAmount <= 0){
				isStart = false;
				bmc.Fire();
			}			
		}
	}
	
	void Fire(){
		DataClass.Instance.gameData.currenHitDistance = 4f;
		GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("RELEASE");
		
		DataClass.Instance.gameData.shotEndTime = Time.time;
	}
}
