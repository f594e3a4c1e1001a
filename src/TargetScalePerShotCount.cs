/*
 * On start, scales the target uniformly by a curve of the current shot count, truncated to a whole
 * number, times standardScale.
 */
using UnityEngine;

public class TargetScalePerShotCount : MonoBehaviour {
	public float standardScale;
	void Start () {
		if(DataClass.Instance == null)
			return;
		UpdateTargetScale();
	}
	
	void UpdateTargetScale()
	{
		AppData appData = DataClass.Instance.appData;
		float scale = appData.eliteTargetScalePerShotCount.Evaluate((int)DataClass.Instance.gameData.currentShotCount);
		transform.localScale = Vector3.one * scale * standardScale;
		
	}
	
	
}
