/*
 * Saved progress of one hunting season, built from its table row with roundSize rounds and only
 * season 0 unlocked. GetOriginal finds the row again by seasonNumber.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class HuntingSeasonData {
	public int seasonNumber;
	public ObscuredBool isUnlock;
	public List<HuntingRoundData> roundInfo;

	public HuntingSeasonData () {
	}

	public HuntingSeasonData (HuntingSeasonOriginalData oData) {
		seasonNumber = oData.seasonNumber;
		isUnlock = seasonNumber == 0;
		roundInfo = new List<HuntingRoundData>();
		// Runs after seasonNumber and isUnlock are set, since each round reads both through this
		// season.
		for (int i = 0; i < oData.roundSize; i++)
			roundInfo.Add(new HuntingRoundData(i, this));
	}

	public HuntingSeasonOriginalData GetOriginal () {
		return HuntingSeasonOriginalData.dict[seasonNumber];
	}
}
