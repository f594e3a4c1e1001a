/*
 * A component referencing the PathologicalGames SpawnPool type from its OnEnable handler.
 */
using UnityEngine;
using PathologicalGames;

public class PoolTest : MonoBehaviour 
{
	void OnEnable()
	{
		SpawnPool sp;
	}
}
