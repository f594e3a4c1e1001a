/*
 * Counts down to the next midnight of a shifted clock, which is DateTime.Now minus DataClass's
 * timeDiffToPDT. It shows h:mm:ss when more than an hour is left and mm:ss otherwise, and scales a
 * gauge by the share of the day that has passed. Updates run every updateInterval seconds of real
 * time, so they keep going even when timeScale is 0.
 */
using UnityEngine;
using System;

public class LeftTimeToPDTUI : MonoBehaviour {
	
	public UnityEngine.UI.Text leftTimeText;
	public Transform leftTimeGauge;
	public float updateInterval;
	
	float nextUpdateTime;
	float fullTimeOf24 = 24 * 60 * 60;
	
	bool isStart;
	
	
	DateTime zeroTime;
	DateTime pdtTime;

	void OnEnable() {
		if (DataClass.Instance == null) return;
		
		isStart = true;
		nextUpdateTime = Time.realtimeSinceStartup;
		
		leftTimeText.text = "-";
		if (leftTimeGauge != null) {
			leftTimeGauge.localScale = Vector3.one;
		}
		
		pdtTime = DateTime.Now - DataClass.Instance.timeDiffToPDT;
		zeroTime = new DateTime(pdtTime.Year, pdtTime.Month, pdtTime.Day).AddDays(1);
	}
	
	void OnDisable() {
		isStart = false;
	}
	
	void Update() {
		if (!isStart) return;
		
		if (Time.realtimeSinceStartup >= nextUpdateTime) {
			nextUpdateTime = Time.realtimeSinceStartup + updateInterval;
			
			pdtTime = DateTime.Now - DataClass.Instance.timeDiffToPDT;
			float leftTime = (float)(zeroTime - pdtTime).TotalSeconds;
			// When midnight has passed (negative time) or the clock jumps back a day or more, the
			// target moves to the next midnight.
			if (leftTime < 0 || leftTime >= fullTimeOf24) {
				zeroTime = new DateTime(pdtTime.Year, pdtTime.Month, pdtTime.Day).AddDays(1);
				leftTime = (float)(zeroTime - pdtTime).TotalSeconds;
			}
			
			if (leftTime > 60 * 60) {
				leftTimeText.text = string.Format("{0}:{1:00}:{2:00}", Mathf.FloorToInt(leftTime / 3600), Mathf.FloorToInt(leftTime / 60) % 60, Mathf.FloorToInt(leftTime) % 60);
			} else {
				leftTimeText.text = string.Format("{0:00}:{1:00}", Mathf.FloorToInt(leftTime / 60) % 60, Mathf.FloorToInt(leftTime) % 60);
			}
			
			if (leftTimeGauge != null) {
				// For example, with 6 hours left the x scale is (86400−21600)/86400 = 0.75.
				leftTimeGauge.localScale = new Vector3((fullTimeOf24 - leftTime) / fullTimeOf24, 1, 1);
			}
		}
	}
}
