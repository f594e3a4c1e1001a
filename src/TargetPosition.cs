/*
 * On enable, registers this transform as the current target and pushes it out along local z by a
 * distance taken from game mode, season and round.
 */
using UnityEngine;

public class TargetPosition : MonoBehaviour 
{
	float[] seasonDist = new float[] {18f, 50f, 70f, 90f};
	float[] roundDist = new float[] {0.4f, 0.4f, 0.4f, 1f};
	void OnEnable () 
	{
		if(DataClass.Instance == null)
			return;
		DataClass.Instance.gameData.currentTarget = transform;
		Init();
	}
	
	void Init()
	{
		GameData gameData = DataClass.Instance.gameData;
        
		// Example: season 1, round 5 outside dual mode gives 2*50 + 5*0.4 = 102, and dual round 5
		// gives 45.
		float dist;
		// 난이도별로, 다른 타겟의 위치를 설정한다.
		if(gameData.gameMode == DCGameMode.dual)
		    dist = 30 + gameData.currentRoundNum * 3;
		else
		    dist = (gameData.currentSeasonNum + 1) * seasonDist[gameData.currentSeasonNum] + gameData.currentRoundNum * roundDist[gameData.currentSeasonNum];
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, dist );
	}
}
