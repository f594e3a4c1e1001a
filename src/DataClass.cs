using System;
using UnityEngine;

// Holds the tables (appData), the player's save (userData) and the running game (gameData); kept across scenes.
public class DataClass : MonoBehaviour {
	static readonly TimeZoneInfo pacific = TimeZoneInfo.FindSystemTimeZoneById("America/Los_Angeles");

	public static DataClass Instance { get; private set; }

	public AppData appData { get; private set; }
	public GameData gameData { get; private set; }
	UserData user;
	public UserData userData {
		get { return user; }
		set {
			user = value;
			UpdateFinalOption();
		}
	}

	public TimeSpan timeDiffToPDT { get { return PDTDiff(); } }

	public static TimeSpan PDTDiff () {
		DateTime now = DateTime.Now;
		return now - TimeZoneInfo.ConvertTime(now, pacific);
	}

	void Awake () {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		appData = AppData.Load();
		gameData = new GameData();
		userData = DCFileManager.Load<UserData>("userData") ?? UserData.NewPlayer();
		userData.VersionMatch();
		CheckAttendance();
		SaveUserData();
	}

	void OnDestroy () {
		if (ReferenceEquals(Instance, this))
			Instance = null;
	}

	// Once a calendar day: counts the day and makes that day's reward available, until every reward day is counted.
	void CheckAttendance () {
		double today = DateTime.Today.ToOADate();
		if (userData.lastAttendanceDay == today)
			return;
		userData.lastAttendanceDay = today;
		if (userData.attendanceCount < userData.attRewardGetTable.Length)
			userData.attRewardGetTable[userData.attendanceCount++] = true;
	}

	public void SaveUserData () {
		DCFileManager.Save("userData", userData);
	}

	public void UpdateFinalOption () {
		gameData.finalOption.Clear();
		foreach (ItemOptionType type in Enum.GetValues(typeof(ItemOptionType))) {
			ItemOptionData opt = userData.GetFinalItemOptionAmount(type);
			if (opt.amount != 0)
				gameData.finalOption[type] = opt;
		}
	}

	public bool IsBonusRound () {
		switch (gameData.gameMode) {
			case DCGameMode.single: return SingleSeasonOrigianlData.dict[gameData.currentSeasonNum].bonusRound == gameData.currentRoundNum;
			case DCGameMode.hunting: return HuntingSeasonOriginalData.dict[gameData.currentSeasonNum].bonusRound == gameData.currentRoundNum;
		}
		return false;
	}

	public bool IsMoveTargetRound () {
		int s = gameData.currentSeasonNum, r = gameData.currentRoundNum;
		switch (gameData.gameMode) {
			case DCGameMode.single: return Array.IndexOf(SingleSeasonOrigianlData.dict[s].moveRounds, r) >= 0;
			case DCGameMode.dual: return Array.IndexOf(DualSeasonOriginalData.dict[s].moveRounds, r) >= 0;
			case DCGameMode.hunting: return Array.IndexOf(HuntingSeasonOriginalData.dict[s].moveRounds, r) >= 0;
			case DCGameMode.friend: return userData.friendGameData.movementFlag;
		}
		return false;
	}

	// The enlarger bonus window saved in userData (OLE dates) contains now.
	public bool IsEnlargerBonusTime () {
		double now = DateTime.Now.ToOADate();
		return userData.startEnlargerBonusTime != 0 && userData.startEnlargerBonusTime <= now && now < userData.endEnlargerBonusTime;
	}

	// A round is cleared when the player beats its mark: 1 = a duel won (more set points than the rival),
	// 2 = single or hunting final score at or above the round's clearScore, 0 = not cleared.
	public int JudgeShotResult () {
		GameData g = gameData;
		switch (g.gameMode) {
			case DCGameMode.dual: return g.playerData.setScore > g.rivalData.setScore ? 1 : 0;
			case DCGameMode.single: return g.GetFinalScore() >= SingleSeasonOrigianlData.dict[g.currentSeasonNum].clearScore[g.currentRoundNum] ? 2 : 0;
			case DCGameMode.hunting: return g.GetFinalScore() >= HuntingSeasonOriginalData.dict[g.currentSeasonNum].clearScore[g.currentRoundNum] ? 2 : 0;
		}
		return 0;
	}

	public TargetMoveStat GetTargetMoveStat () {
		return appData.targetMoveStat;
	}
}
