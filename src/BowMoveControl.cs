using UnityEngine;

public class BowMoveControl : MonoBehaviour {
	/// <summary>
	/// Releases the shot when the aim time runs out, as TimeGaugeControl.Fire does: hit distance 4, RELEASE.
	/// </summary>
	public void Fire () {
		DataClass.Instance.gameData.currenHitDistance = 4f;
		GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("RELEASE");
		DataClass.Instance.gameData.shotEndTime = Time.time;
	}
}
