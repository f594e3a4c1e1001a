using UnityEngine;

/// <summary>
/// Puts player i on the stair of its rank block (tied players share a stair); players beyond the
/// scores are hidden.
/// </summary>
public class RankStairDisplay : MonoBehaviour {
	public Transform[] players;
	public Transform[] stairs;

	public void Init (int[] scores) {
		int[] block = DCUtility.GetRankBlock(scores);
		for (int i = 0; i < players.Length; i++) {
			players[i].gameObject.SetActive(i < scores.Length);
			if (i < scores.Length)
				players[i].position = stairs[block[i]].position;
		}
	}
}
