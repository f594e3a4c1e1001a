/*
 * Spawns, replaces and clears round targets under the object tagged GameAnchor, and records each
 * new one as the game's current target. TargetReset chooses between a moving and a stationary
 * target. Both kinds, like the bonus-pile setup, first destroy every object tagged TargetMaster.
 * Distance comes from the mode and season curves, and subclasses can override which prefab is
 * used.
 */
using UnityEngine;

public class TargetProvider : MonoBehaviour {
	
	public GameObject targetPrefab;						// 풍선 타겟
	public GameObject moveTargetPrefab;					// 이동하는 풍선 타겟(다이나믹 게임)
	
	public GameObject[] bonusTargetPrefab;				// 보너스 게임 타겟
	
	
	void OnEnable()
	{
		if(DataClass.Instance == null)
			return;
		ClearAllTarget();
	}
	
	
	
	public void TargetReset()
	{
		if(DataClass.Instance.IsMoveTargetRound())
		{
			TargetMoverResest();
		}
		else
		{
			TargetNormalReset();
		}
	}
	
	/// <summary>
	/// Season distance curves are evaluated at the round number. Bonus rounds in single and hunting
	/// use a fixed 20, friend uses 50, and elite and any other mode use 30.
	/// </summary>
	public float GetTargetDist()
	{
		GameData gameData = DataClass.Instance.gameData;
		switch(gameData.gameMode)
        {
            case DCGameMode.single:
                if (DataClass.Instance.IsBonusRound()) return 20;
                return gameData.currentSingleSeason.GetOriginal().distanceCurve.Evaluate(gameData.currentRoundNum);
            case DCGameMode.dual:
                return gameData.currentDualSeason.GetOriginal().distanceCurve.Evaluate(gameData.currentRoundNum);
            case DCGameMode.hunting:
                if (DataClass.Instance.IsBonusRound()) return 20;
                return gameData.currentHuntingSeason.GetOriginal().distanceCurve.Evaluate(gameData.currentRoundNum);
            case DCGameMode.friend:
                return 50;
            case DCGameMode.elite:
                return 30;
           
        }
		return 30f;
	}
	
	public virtual GameObject GetTargetPrefab()
	{ 
		return targetPrefab;
	}
	
	public virtual GameObject GetMoveTargetPrefab()
	{
		return moveTargetPrefab;
	}
	
	void TargetMoverResest()
	{
		ClearAllTarget();
		
		Transform anchor = GameObject.FindGameObjectWithTag("GameAnchor").transform;
		Vector3 targetLocalPos = new Vector3(0, 0, GetTargetDist());
		
		
		// The offset is rotated into anchor space so the target sits straight ahead of the anchor
		// at the chosen distance.
		GameObject targetObj = Instantiate(GetMoveTargetPrefab(), anchor.TransformDirection(targetLocalPos) + anchor.position, Quaternion.identity) as GameObject;
		targetObj.transform.SetParent(anchor);
		targetObj.transform.localScale = Vector3.one;
		DataClass.Instance.gameData.currentTarget = targetObj.transform;
	}
	
	void TargetNormalReset()
	{
		
		
		// Stationary targets are also shifted sideways by up to two units either way.
		float targetHor = UnityEngine.Random.Range(-2f,2f);
		float targetDist = GetTargetDist();
		
		ClearAllTarget();
		
		Transform anchor = GameObject.FindGameObjectWithTag("GameAnchor").transform;
		
		
		GameObject targetObj = Instantiate(GetTargetPrefab(), anchor.TransformDirection(targetHor, 0, targetDist) + anchor.position, Quaternion.identity) as GameObject;
		targetObj.transform.SetParent(anchor);
		targetObj.transform.localScale = Vector3.one;
		
		DataClass.Instance.gameData.currentTarget = targetObj.transform;
	}
	
	public void BonusPilesReset()
	{
	    ClearAllTarget();
		GameData gameData = DataClass.Instance.gameData;
		// Seeding from round, season and shot count makes the same situation pick the same bonus
		// prefab each time.
		System.Random random = new System.Random(gameData.currentRoundNum + gameData.currentSeasonNum * 6 + (int)gameData.currentShotCount);
		GameObject bonusTarget = Instantiate(bonusTargetPrefab[random.Next(0, bonusTargetPrefab.Length)]) as GameObject;
        bonusTarget.transform.SetParent(GameObject.FindGameObjectWithTag("GameAnchor").transform);
		bonusTarget.transform.localPosition = new Vector3(0, 0, 20f);
		bonusTarget.transform.localScale = Vector3.one;
		DataClass.Instance.gameData.currentTarget = bonusTarget.transform;
	}
	
	public void ClearAllTarget()
	{
		GameObject[] targets = GameObject.FindGameObjectsWithTag("TargetMaster");
		for(int i = targets.Length -1 ; i >= 0 ; i --)
		{
			Destroy(targets[i]);
		}
	}
}
