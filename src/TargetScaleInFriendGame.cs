/*
 * Scales the target uniformly by the friend game's size index: 0, 1 and 2 give 1.5, 1 and 0.75.
 */
using UnityEngine;

public class TargetScaleInFriendGame : MonoBehaviour {
	float[] scalePerSize = new float[]{1.5f, 1, 0.75f};
	void Start () {
		if(DataClass.Instance == null)
			return;
		UpdateTargetScale();
	}
	
	void UpdateTargetScale()
	{
	    int index = DataClass.Instance.userData.friendGameData.targetSize;
		transform.localScale = Vector3.one * scalePerSize[index];
	}
	
}
