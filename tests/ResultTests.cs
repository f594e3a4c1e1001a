/*
 * Checks the result, level-up, set-result, game-over and round-info screens of the three modes.
 * Each test sets game and record data through Scene, builds a screen with Scene.Make, and reads
 * back its texts and objects. Play feeds the scores, and Show refreshes screens that read data
 * when they are enabled. Stages samples the count-up by running frames until each stage object
 * lights. Back starts a screen through the object provider and checks that Escape sends EXITGAME
 * to the storyboard.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests {
	static GameData G { get { return Scene.game; } }
	static RecordData Rec { get { return Scene.user.recordData; } }

	// One set of shots as the storyboard plays it, from a cleared score.
	static void Play (ScoreData d, params float[] shots) {
		// The score is sized to the number of shots, and the set totals are summed only after
		// every shot is in.
		d.ResetScore(shots.Length, true);
		foreach (float s in shots) d.SetScore(s);
		d.UpdateAllSetTotalScore();
	}

	/// <summary>
	/// Turning the object off and on runs OnDisable and OnEnable, so a screen that reads its data
	/// when enabled shows values changed since it was made.
	/// </summary>
	static void Show (Component c) { c.gameObject.SetActive(false); c.gameObject.SetActive(true); }

	// The score shown at the end of each count-up stage (the next stage's object lights as one ends).
	static string[] Stages (Text t, GameObject bulls, GameObject bonus) {
		// Scene.Until gives up after five seconds by default, so a stage object that never lights
		// makes the comparison fail rather than hang.
		Scene.Until(() => bulls.activeSelf); string a = t.text;
		Scene.Until(() => bonus.activeSelf); string b = t.text;
		// One more second lets the last count-up finish before the final score is read.
		Host.Run(1f);
		return new[] { a, b, t.text };
	}

	static void Back (string screen) {
		Scene.gop.StartupObject(screen);
		// Escape is pressed only after the screen is started, so the next frame handles the back
		// key on that screen.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Contains("EXITGAME", Scene.story.events);
	}

	static void BonusTime () {
		// In OLE Automation dates, the enlarger bonus window runs from an hour ago to an hour
		// ahead, so now falls inside it. The round-info tests expect the ad button hidden during
		// the window.
		Scene.user.startEnlargerBonusTime = DateTime.Now.AddHours(-1).ToOADate();
		Scene.user.endEnlargerBonusTime = DateTime.Now.AddHours(1).ToOADate();
	}

	[Fact]
	public void ResultSingleCountsUpThreeStages () {
		Scene.New();
		G.gameMode = DCGameMode.single;
		SingleRoundData r0 = G.currentSingleRound;
		r0.currentLevel = 2;
		foreach (MissionData m in r0.missonInfo) m.isClear = true;
		Play(G.playerData, 0f, 0.32f);
		RecordUIControl rank = Scene.Make<RecordUIControl>("rankDisplay");
		// Left inactive so Back can start it through the object provider.
		ResultSingle r = Scene.Make<ResultSingle>(active: false);
		Back("ResultSingle");
		Assert.False(r.nextButton.activeSelf);
		Assert.Equal("1", r.roundNumText.text);
		Assert.Equal(1, rank.uploads);
		Assert.Equal("17", r.standardScoreText.text);
		// base 17 (bull's-eye 10), +10 bonus, then (19 all-set + 10) x 1.2
		Assert.Equal(new[] { "17", "27", "35" }, Stages(r.scoreText, r.bullsScore, r.levelBonus));
		Assert.True(r.newRecordMark.activeSelf);
		Assert.Equal(0, Scene.Tab(r.levelUpMsg));
	}

	[Fact]
	public void ResultSingleNextButtonBranchesAndLevelNine () {
		Scene.New();
		G.gameMode = DCGameMode.single;
		Play(G.playerData, 0.5f);
		// Round index 1 unlocked in the record is enough for the next button after one shot.
		Rec.singleSeason[0].roundInfo[1].isUnlock = true;
		ResultSingle r = Scene.Make<ResultSingle>();
		Assert.True(r.nextButton.activeSelf);
		// With that round locked again, three centre shots make the refreshed screen show the next
		// button, and the round is written unlocked to the saved user file.
		Rec.singleSeason[0].roundInfo[1].isUnlock = false;
		Play(G.playerData, 0f, 0f, 0f);
		Show(r);
		Assert.True(r.nextButton.activeSelf);
		Assert.True(DCFileManager.Load<UserData>("userData").recordData.singleSeason[0].roundInfo[1].isUnlock);
		// Round index 3 at level 9 with a best of 999: no next button, level-up tab 1 after two
		// seconds, and no new-record mark.
		G.currentRoundNum = 3;
		G.currentSingleRound.currentLevel = 9;
		G.currentSingleRound.bestScore = 999;
		foreach (MissionData m in G.currentSingleRound.missonInfo) m.isClear = true;
		Show(r);
		Assert.False(r.nextButton.activeSelf);
		Host.Run(2f);
		Assert.Equal(1, Scene.Tab(r.levelUpMsg));
		Assert.False(r.newRecordMark.activeSelf);
	}

	[Fact]
	public void ResultDualCountsUpAndLevelsUp () {
		Scene.New();
		G.gameMode = DCGameMode.dual;
		G.currentDualRound.currentLevel = 1;
		G.currentDualRound.winNumber = 2;
		Play(G.playerData, 0f, 0.32f);
		// Two sets won against winNumber 2 at level 1: the test expects round index 1 unlocked,
		// the trophy and the level-up message.
		G.playerData.setScore = 2;
		ResultDual r = Scene.Make<ResultDual>(active: false);
		Back("ResultDual");
		Assert.True(r.nextButton.activeSelf);
		Assert.True(Rec.dualSeason[0].roundInfo[1].isUnlocked);
		// Third stage: 29 x 1.1 = 31.9, shown as 32.
		Assert.Equal(new[] { "19", "29", "32" }, Stages(r.scoreText, r.bullsScore, r.levelBonus));
		Assert.True(r.trophy.activeSelf);
		Assert.True(r.levelUpMsg.activeSelf);
	}

	[Fact]
	public void ResultDualNextButtonBranches () {
		Scene.New();
		G.gameMode = DCGameMode.dual;
		G.currentRoundNum = 2;
		G.currentDualRound.winNumber = 1;
		G.currentDualRound.currentLevel = 1;
		ResultDual r = Scene.Make<ResultDual>();
		// No set won against winNumber 1 hides the button; one set won unlocks season index 1 and
		// its first round.
		Assert.False(r.nextButton.activeSelf);
		G.playerData.setScore = 1;
		Show(r);
		Assert.True(r.nextButton.activeSelf);
		Assert.True(Rec.dualSeason[1].isUnlock && Rec.dualSeason[1].roundInfo[0].isUnlocked);
		// With no set won, the button is expected at round 0, whose next round was just unlocked,
		// but not at round 1.
		G.playerData.setScore = 0;
		G.currentRoundNum = 0;
		Rec.dualSeason[0].roundInfo[1].isUnlocked = true;
		Show(r);
		Assert.True(r.nextButton.activeSelf);
		G.currentRoundNum = 1;
		Show(r);
		Assert.False(r.nextButton.activeSelf);
		Host.Run(2f);
		Assert.False(r.levelUpMsg.activeSelf);
	}

	[Fact]
	public void ResultHuntingCountsUpAndLevelsUp () {
		Scene.New();
		G.gameMode = DCGameMode.hunting;
		G.currentHuntingRound.currentLevel = 1;
		Play(G.playerAnimalData, 14, 15, 8);
		ResultHunting r = Scene.Make<ResultHunting>();
		Assert.True(r.nextButton.activeSelf);
		Assert.True(Rec.huntingSeason[0].roundInfo[1].isUnlock);
		// 14 + 15 + 8 = 37, then +20 = 57, then 57 x 1.1 = 62.7, shown as 63.
		Assert.Equal(new[] { "37", "57", "63" }, Stages(r.scoreText, r.bullsScore, r.levelBonus));
		Assert.Equal(0, Scene.Tab(r.levelUpMsg));
		// Level 9 turns the level-up tab to 1; on round index 1 no tab shows (-1) and the next
		// button hides.
		G.currentHuntingRound.currentLevel = 9;
		Show(r);
		Host.Run(2f);
		Assert.Equal(1, Scene.Tab(r.levelUpMsg));
		G.currentRoundNum = 1;
		Show(r);
		Host.Run(2f);
		Assert.Equal(-1, Scene.Tab(r.levelUpMsg));
		Assert.False(r.nextButton.activeSelf);
		Back("ResultHunting");
	}

	[Fact]
	public void LevelUpSetResultAndGameOver () {
		Scene.New();
		G.gameMode = DCGameMode.dual;
		G.currentRoundNum = 1;
		G.currentDualRound.currentLevel = 2;
		LevelUp l = Scene.Make<LevelUp>(active: false);
		// Five star children are added before the screen wakes; at level 2 the first three light.
		for (int i = 0; i < 5; i++) new GameObject("s").transform.SetParent(l.starCollectAnchor);
		l.gameObject.SetActive(true);
		Host.Run(1f);
		Assert.Equal("2", l.roundText.text);
		Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(0, 5).Select(i => l.starCollectAnchor.GetChild(i).gameObject.activeSelf));
		Play(G.playerData, 0f);
		Play(G.rivalData, 0.5f);
		G.playerData.setScore = 5;
		G.rivalData.setScore = 3;
		// Before UpdateScore the screen shows 3 : 3 with +2 for the player and nothing for the
		// rival; UpdateScore brings it to 5 : 3.
		SetResult s = Scene.Make<SetResult>();
		Assert.Equal(new[] { "3 : 3", "+2", "" }, new[] { s.setScoreText.text, s.playerAddScoreText.text, s.rivalAddScoreText.text });
		s.UpdateScore();
		Assert.Equal("5 : 3", s.setScoreText.text);
		G.gameMode = DCGameMode.single;
		G.getCoinInGame = 40;
		Scene.user.CoinNum = 1234;
		GameOverSingle o = Scene.Make<GameOverSingle>(active: false);
		Back("GameOverSingle");
		Assert.Equal(new[] { "22", "+40", "1,234" }, new[] { o.scoreText.text, o.bonusCoinText.text, o.coinText.text });
	}

	[Fact]
	public void SingleRoundPanelsFollowMissions () {
		Scene.New();
		G.gameMode = DCGameMode.single;
		G.currentRoundNum = 1;
		G.currentSetCount = 1;
		SingleRoundData rd = G.currentSingleRound;
		rd.isUnlock = true;
		rd.currentLevel = 2;
		rd.bestScore = 12345;
		rd.missonInfo[0].isClear = true;
		LevelInfo li = Scene.Make<LevelInfo>();
		// Level 2 shows as 3 with SCORE x 1.2; round 1 and set 1 show as 2.
		Assert.Equal("3 SCORE x 1.2", li.levelNumText.text + " " + li.levelBonusText.text);
		Assert.Equal("2", Scene.Make<RoundNum>().roundText.text);
		Assert.Equal("SET 2", Scene.Make<SetInfo>().setNumText.text);
		Assert.Equal("12,345", Scene.Make<SingleRoundBestScore>().bestScoreText.text);
		Assert.Equal("15", Scene.Make<BonusInfo>().bonusPerPilesText.text);
		MissionSlot ms = Scene.Make<MissionSlot>();
		MissionSlotCount mc = Scene.Make<MissionSlotCount>();
		Assert.Equal("Hit 2 bull's-eyes", ms.missionDescText[1].text);
		rd.missonInfo[2].isClear = true;
		// The change reaches the panels through OnMissionStepChange. The completion stars follow
		// each mission's own flag (missions 0 and 2), while the count stars light the first two,
		// one per cleared mission.
		G.OnMissionStepChange.doAction();
		Assert.Equal(new[] { true, false, true }, ms.missionCompleteStar.Select(t => t.gameObject.activeSelf));
		Assert.Equal(new[] { true, true, false }, mc.missionStar.Select(t => t.gameObject.activeSelf));
		RoundInfoSingle ri = Scene.Make<RoundInfoSingle>();
		Assert.True(ri.adBtn.activeSelf);
		BonusTime();
		ri.Refresh();
		Assert.False(ri.adBtn.activeSelf);
	}

	[Fact]
	public void DuelPanelsAtLevelNineBoundary () {
		Scene.New();
		G.gameMode = DCGameMode.dual;
		G.currentRoundNum = 1;
		G.currentDualRound.currentLevel = 8;
		G.currentDualRound.winNumber = 3;
		RoundDuelLvInfo d = Scene.Make<RoundDuelLvInfo>();
		RoundInfoDuel ri = Scene.Make<RoundInfoDuel>();
		Func<string> txt = () => string.Join("|", d.currentWinCountText.text, d.reqWinNumText.text, d.levelNumText.text, d.scoreBonusText.text, ri.trophyObj.activeSelf, Scene.Tab(ri.msgTab), ri.adBtn.activeSelf);
		// At level 8 the duel panel shows level 9, x1.8 and 3 of 5 wins. At level 9 the win count
		// empties, the requirement reads MAX, the bonus is x2.0, the trophy hides and the message
		// tab turns to 1.
		Assert.Equal("3|/5|9|SCORE x 1.8|True|0|True", txt());
		G.currentDualRound.currentLevel = 9;
		BonusTime();
		Show(d); Show(ri);
		Assert.Equal("|MAX|10|SCORE x 2.0|False|1|False", txt());
		Assert.Equal("10", Scene.Make<LevelInfo>().levelNumText.text);
		RivalIconSlot rv = Scene.Make<RivalIconSlot>();
		Assert.Equal("rv02 Marian", rv.playerIcon.sprite.name + " " + rv.playerNameText.text);
		MissionSlotCount mc = Scene.Make<MissionSlotCount>();
		Assert.True(mc.missionStar.All(t => t.gameObject.activeSelf));
	}

	[Fact]
	public void HuntingPanelsFollowScoreWhileShown () {
		Scene.New();
		G.gameMode = DCGameMode.hunting;
		G.currentRoundNum = 1;
		G.currentHuntingRound.currentLevel = 1;
		RoundHuntingLvInfo lv = Scene.Make<RoundHuntingLvInfo>();
		Assert.Equal("2 SCORE x 1.1", lv.levelNumText.text + " " + lv.scoreBonusText.text);
		RoundHuntingMissionInfo m = Scene.Make<RoundHuntingMissionInfo>();
		Assert.Equal("0 3", m.currentBullseyeCountText.text + " " + m.reqBullseyeNumText.text);
		G.playerAnimalData.ResetScore(3);
		G.playerAnimalData.SetScore(15);
		// The count follows SetScore while the panel is active, and stays at 1 once the panel is
		// hidden.
		Assert.Equal("1", m.currentBullseyeCountText.text);
		m.gameObject.SetActive(false);
		G.playerAnimalData.SetScore(14);
		Assert.Equal("1", m.currentBullseyeCountText.text);
		BonusTime();
		Assert.False(Scene.Make<RoundInfoHunting>().adBtn.activeSelf);
	}

	[Fact]
	public void DistancePanelsShowOverRange () {
		Scene.New();
		G.currentTarget = new GameObject("target").transform;
		G.currentTarget.position = new Vector3(0, 0, 70.4f);
		Assert.Equal("70M", Scene.Make<DistHUDUI>().distText.text);
		RoundInfoDist d = Scene.Make<RoundInfoDist>();
		// 20.4 of the 70.4 metres are over range, so the gauge is expected at 20.4 / 70.4 x 212.3
		// ≈ 61.5 wide. At 50.4 there is no over text and the width is zero.
		Assert.Equal("70m 20m over range", d.distText.text + " " + d.overText.text);
		Assert.Equal(20.4f / 70.4f * 212.3f, d.overGaugeImage.rectTransform.sizeDelta.x, 2);
		G.currentTarget.position = new Vector3(0, 0, 50.4f);
		Show(d);
		Assert.Equal("", d.overText.text);
		Assert.Equal(0f, d.overGaugeImage.rectTransform.sizeDelta.x);
	}
}
