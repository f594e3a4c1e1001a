/*
 * On start, scales the target uniformly by a curve of its depth, enlarged 1.5 times while the
 * enlarger bonus is active.
 */
using UnityEngine;

public class TargetScalePerDist : MonoBehaviour {
	
	void Start () {
		if(DataClass.Instance == null)
			return;
		UpdateTargetScale();
	}
	
	void UpdateTargetScale()
	{
		AppData appData = DataClass.Instance.appData;
		float scale = appData.targetScalePerDist.Evaluate(transform.position.z);
		transform.localScale = Vector3.one * scale * (DataClass.Instance.IsEnlargerBonusTime() ? 1.5f : 1);
	}
	
	
}
