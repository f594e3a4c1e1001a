using UnityEngine;

/// <summary>
/// Marks the centre of a target.
/// </summary>
public class TargetCenter : MonoBehaviour {
	public static Transform GetTargetCenter () {
		TargetCenter center = FindObjectOfType<TargetCenter>();
		return center == null ? null : center.transform;
	}
}
