/*
 * Saved progress of one hunting round. The seeded constructor unlocks it only as round 0 of an
 * unlocked season, and copies that round's missionNumber from the season's table row.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class HuntingRoundData {
	public int roundNumber;
	public ObscuredBool isUnlock;
	public ObscuredInt currentLevel;
	public ObscuredInt bestScore;
	public ObscuredInt missionNumber;
	public ObscuredInt lastBullseyeCount;

	public HuntingRoundData () {
	}

	public HuntingRoundData (int roundNumber, HuntingSeasonData season) {
		this.roundNumber = roundNumber;
		isUnlock = roundNumber == 0 && season.isUnlock;
		missionNumber = season.GetOriginal().missionNumber[roundNumber];
	}
}
