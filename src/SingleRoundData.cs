/*
 * Saved progress of one single-mode round, seeded from its season's table row with a fresh copy of
 * each mission.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class SingleRoundData {
	public int roundNumber;
	public ObscuredBool isUnlock;
	public ObscuredInt currentLevel;
	public ObscuredInt bestScore;
	public MissionData[] missonInfo;

	public SingleRoundData () {
	}

	public SingleRoundData (int roundNumber, SingleSeasonData season) {
		this.roundNumber = roundNumber;
		// Only the first round of an unlocked season starts unlocked.
		isUnlock = roundNumber == 0 && season.isUnlock;
		// Copies only type and goal into new objects, so isClear starts false and clearing a round
		// never marks the shared table missions.
		MissionData[] missions = season.GetOriginal().missions;
		missonInfo = new MissionData[missions.Length];
		for (int i = 0; i < missions.Length; i++)
			missonInfo[i] = new MissionData { type = missions[i].type, goal = missions[i].goal };
	}

	/// <summary>
	/// Counts missions with isClear set, e.g. 2 of 3 cleared gives 2.
	/// </summary>
	public int GetClearMissionCount () {
		int count = 0;
		for (int i = 0; i < missonInfo.Length; i++)
			if (missonInfo[i].isClear)
				count++;
		return count;
	}
}
