using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

// The running game (not saved): the storyboard sets the mode, season, round and counters, and fills the scores.
public class GameData {
	public DCGameMode gameMode;
	public int currentSeasonNum;
	public int currentRoundNum;
	public int currentSetCount;
	public ObscuredInt currentShotCount;
	public int gameContinueCount;
	public ObscuredInt PlayerRemainArrow;
	public int getCoinInGame;
	public Transform currentTarget;
	public ItemType currentItemSelectedType;
	public int friendVsType;
	public int[] friendGameScore = new int[4];
	public float shotStartTime;
	public float shotEndTime;
	public float currenHitDistance;
	public ScoreData playerData = new ScoreData();
	public ScoreData rivalData = new ScoreData();
	public ScoreAnimalData playerAnimalData = new ScoreAnimalData();
	public Dictionary<ItemOptionType, ItemOptionData> finalOption = new Dictionary<ItemOptionType, ItemOptionData>();

	public DCAction OnItemEquipChange;
	public DCAction OnMissionStepChange;
	public DCAction OnArrowFire;
	public DCAction<int> OnEliteTargetScoreChange;

	int eliteTargetScore;

	public GameData () {
		playerData.ResetScore(0, true);
		rivalData.ResetScore(0, true);
		playerAnimalData.ResetScore(0, true);
	}

	// A rise of the elite score adds the gain to the saved total and lifts the best and daily best with it.
	public int EliteTargetScore {
		get { return eliteTargetScore; }
		set {
			EliteTargetGameData data = DataClass.Instance.userData.eliteTargetGameData;
			if (value > eliteTargetScore)
				data.TotalScore += value - eliteTargetScore;
			if (value > data.BestScore)
				data.BestScore = value;
			if (value > data.DailyBestScore)
				data.DailyBestScore = value;
			eliteTargetScore = value;
			OnEliteTargetScoreChange.doAction(value);
		}
	}

	RecordData record { get { return DataClass.Instance.userData.recordData; } }

	static T At<T> (List<T> list, int index) where T : class {
		return list != null && index >= 0 && index < list.Count ? list[index] : null;
	}

	public SingleSeasonData currentSingleSeason { get { return At(record.singleSeason, currentSeasonNum); } }
	public DualSeasonData currentDualSeason { get { return At(record.dualSeason, currentSeasonNum); } }
	public HuntingSeasonData currentHuntingSeason { get { return At(record.huntingSeason, currentSeasonNum); } }
	public SingleRoundData currentSingleRound { get { SingleSeasonData s = currentSingleSeason; return s == null ? null : At(s.roundInfo, currentRoundNum); } }
	public DualRoundData currentDualRound { get { DualSeasonData s = currentDualSeason; return s == null ? null : At(s.roundInfo, currentRoundNum); } }
	public HuntingRoundData currentHuntingRound { get { HuntingSeasonData s = currentHuntingSeason; return s == null ? null : At(s.roundInfo, currentRoundNum); } }

	// (all-set total + 10 a bull's-eye) times the round level's score bonus, as the result screens count it up.
	public int GetFinalScore () {
		ScoreData score = gameMode == DCGameMode.hunting ? playerAnimalData : playerData;
		int level = -1;
		switch (gameMode) {
			case DCGameMode.single: level = currentSingleRound.currentLevel; break;
			case DCGameMode.dual: level = currentDualRound.currentLevel; break;
			case DCGameMode.hunting: level = currentHuntingRound.currentLevel; break;
		}
		float bonus = level < 0 ? 1f : DataClass.Instance.appData.scoreBonusByLevel[level];
		return (int)Math.Round(((int)score.allSetTotalScore + (int)score.bullsEyeCount * 10) * bonus);
	}

	public int GetCurrentSeasonRoundSize () {
		switch (gameMode) {
			case DCGameMode.single: return currentSingleSeason.roundInfo.Count;
			case DCGameMode.dual: return currentDualSeason.roundInfo.Count;
			case DCGameMode.hunting: return currentHuntingSeason.roundInfo.Count;
		}
		return 0;
	}

	// Rounds of the current season cleared so far, i.e. whose next round (or next season) is unlocked.
	public int GetCurrentRoundClearCount () {
		int count = 0;
		for (int r = 0; r < GetCurrentSeasonRoundSize(); r++)
			if (RoundUnlock(currentSeasonNum, r + 1, false))
				count++;
		return count;
	}

	// Unlocks the next round (at a season's end the next season and its first round) if this round is cleared
	// (JudgeShotResult not 0); true when that round is open.
	public bool TryUnlockNextRound () {
		bool cleared = DataClass.Instance.JudgeShotResult() != 0;
		bool open = RoundUnlock(currentSeasonNum, currentRoundNum + 1, cleared);
		if (cleared && open)
			DataClass.Instance.SaveUserData();
		return open;
	}

	// Whether round r of season s in the current mode is unlocked (r past the end: the next season's first round),
	// unlocking it and its season first when unlock is set; false when there is no such round.
	bool RoundUnlock (int s, int r, bool unlock) {
		RecordData rec = record;
		switch (gameMode) {
			case DCGameMode.single:
				if (r >= rec.singleSeason[s].roundInfo.Count) { s++; r = 0; }
				if (s >= rec.singleSeason.Count) return false;
				if (unlock) { rec.singleSeason[s].isUnlock = true; rec.singleSeason[s].roundInfo[r].isUnlock = true; }
				return rec.singleSeason[s].roundInfo[r].isUnlock;
			case DCGameMode.dual:
				if (r >= rec.dualSeason[s].roundInfo.Count) { s++; r = 0; }
				if (s >= rec.dualSeason.Count) return false;
				if (unlock) { rec.dualSeason[s].isUnlock = true; rec.dualSeason[s].roundInfo[r].isUnlocked = true; }
				return rec.dualSeason[s].roundInfo[r].isUnlocked;
			case DCGameMode.hunting:
				if (r >= rec.huntingSeason[s].roundInfo.Count) { s++; r = 0; }
				if (s >= rec.huntingSeason.Count) return false;
				if (unlock) { rec.huntingSeason[s].isUnlock = true; rec.huntingSeason[s].roundInfo[r].isUnlock = true; }
				return rec.huntingSeason[s].roundInfo[r].isUnlock;
		}
		return false;
	}

	// 0 a tie, 1 the player's set total is higher, 2 the rival's.
	public int GetDualSetWinner () {
		int player = playerData.GetTotalScore(), rival = rivalData.GetTotalScore();
		return player == rival ? 0 : player > rival ? 1 : 2;
	}

	public bool IsBgAvailable (string bgId) {
		UnlockCondition cond = BGOriginalData.dict[bgId].unlockCondition;
		return cond == null || record.singleSeason[cond.singleSeason].isUnlock;
	}

	// The equipped items' options of that type summed (built by DataClass.UpdateFinalOption); null when none.
	public ItemOptionData GetFinalOption (ItemOptionType type) {
		ItemOptionData opt;
		return finalOption.TryGetValue(type, out opt) ? opt : null;
	}

	public int GetFinalOptionAmt (ItemOptionType type) {
		ItemOptionData opt = GetFinalOption(type);
		return opt == null ? 0 : (int)opt.amount;
	}

	// The rival of the current duel round; null outside dual mode.
	public RivalOriginalData GetCurrentRivalData () {
		if (gameMode != DCGameMode.dual || !DualSeasonOriginalData.dict.ContainsKey(currentSeasonNum))
			return null;
		string[] ids = DualSeasonOriginalData.dict[currentSeasonNum].rivalId;
		return currentRoundNum < ids.Length ? RivalOriginalData.dict[ids[currentRoundNum]] : null;
	}
}
