/*
 * Picks target prefabs for the friend game from its saved target type. Type 0 uses the base
 * balloon prefabs, type 1 cycles through animal prefabs by shot count, and any other type falls
 * back to the base ones.
 */
using UnityEngine;

public class TargetFriendProvider : TargetProvider {
	public GameObject[] targetAnimalPrefabs;
	public GameObject[] moveTargetAnimalPrefabs;
	
	
	public override GameObject GetTargetPrefab()
	{
		FriendGameData data = DataClass.Instance.userData.friendGameData;
		GameData gameData = DataClass.Instance.gameData;
		switch(data.targetType)
		{
			case 0: return targetPrefab;
			// Example: shot count 5 with 3 animal prefabs picks index 2.
			case 1: return targetAnimalPrefabs[(int)gameData.currentShotCount % targetAnimalPrefabs.Length];
		}
        return targetPrefab;
	}
	
	public override GameObject GetMoveTargetPrefab()
	{
		FriendGameData data = DataClass.Instance.userData.friendGameData;
		GameData gameData = DataClass.Instance.gameData;
		switch(data.targetType)
		{
			case 0: return moveTargetPrefab;
			case 1: return moveTargetAnimalPrefabs[(int)gameData.currentShotCount % moveTargetAnimalPrefabs.Length];
		}
        return moveTargetPrefab;
    }
}
