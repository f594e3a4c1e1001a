/*
 * A duel season's saved progress, built from its table entry with one round for each unit of
 * roundSize.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class DualSeasonData {
	public int seasonNumber;
	public ObscuredBool isUnlock;
	public List<DualRoundData> roundInfo;

	public DualSeasonData () {
	}

	public DualSeasonData (DualSeasonOriginalData oData) {
		seasonNumber = oData.seasonNumber;
		// Season 0 starts unlocked; this must be set before the rounds are made, because round 0
		// reads it.
		isUnlock = seasonNumber == 0;
		roundInfo = new List<DualRoundData>();
		for (int i = 0; i < oData.roundSize; i++)
			roundInfo.Add(new DualRoundData(i, this));
	}

	public DualSeasonOriginalData GetOriginal () {
		// AppData.Load must already have filled dict.
		return DualSeasonOriginalData.dict[seasonNumber];
	}
}
