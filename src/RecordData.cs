/*
 * Totals are rebuilt on each call by walking every season's rounds, with nothing cached, so empty
 * lists give 0. UserData.VersionMatch appends one season entry for each table season past the
 * saved count.
 */
using System;
using System.Collections.Generic;

// The season progress of each mode: unlocks, levels, best scores and win counts.
[Serializable]
public class RecordData {
	public List<SingleSeasonData> singleSeason = new List<SingleSeasonData>();
	public List<DualSeasonData> dualSeason = new List<DualSeasonData>();
	public List<HuntingSeasonData> huntingSeason = new List<HuntingSeasonData>();

	/// <summary>
	/// Single seasons delegate to GetSeasonScore, while dual and hunting add each round's bestScore
	/// directly.
	/// </summary>
	public int GetSingleAllSasonScore () {
		int score = 0;
		foreach (SingleSeasonData season in singleSeason)
			score += season.GetSeasonScore();
		return score;
	}

	public int GetDualAllSasonScore () {
		int score = 0;
		foreach (DualSeasonData season in dualSeason)
			foreach (DualRoundData round in season.roundInfo)
				score += round.bestScore;
		return score;
	}

	public int GetHuntingAllSasonScore () {
		int score = 0;
		foreach (HuntingSeasonData season in huntingSeason)
			foreach (HuntingRoundData round in season.roundInfo)
				score += round.bestScore;
		return score;
	}
}
