/*
 * Exercises the elite-target and friend-mode screens: start info, the scoreboard and its bonus
 * slots, result screens, environment selection, player count and previews. The helpers wire up the
 * scene parts these components read. Fields sets up two field slots with images under a
 * ScrollRect, Tab attaches a three-tab DCTab, and Reopen cycles activation so a component
 * refreshes. Result fills in friend scores and starts ResultFreind, and Ranks sums up its podium
 * as one string. Each test begins with Scene.New().
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EliteFriendTests {
	// One field slot a background, 150 apart, in a scroll view.
	static FriendFieldSlot[] Fields (Component s) {
		// dynamic lets one helper read and write fieldSlot on whichever screen is passed in as a
		// Component. The configured array is written back so the screen uses these slots.
		dynamic d = s;
		FriendFieldSlot[] f = { d.fieldSlot[0], d.fieldSlot[1] };
		for (int i = 0; i < 2; i++) {
			// Slot 0 gets bg01 and slot 1 gets bg02. Those ids are what the selection checks
			// expect.
			f[i].bgId = "bg0" + (i + 1);
			f[i].activator = s.gameObject;
			f[i].gameObject.AddComponent<Image>();
			// The x positions are 0 and 150. The selection effect and the content offset are
			// checked against these values.
			f[i].transform.localPosition = new Vector3(150 * i, 0, 0);
		}
		d.fieldSlot = f;
		s.gameObject.AddComponent<ScrollRect>();
		return f;
	}

	static DCTab Tab (GameObject o) {
		DCTab t = o.AddComponent<DCTab>();
		t.tabs = new[] { new GameObject(), new GameObject(), new GameObject() };
		return t;
	}

	static void Reopen (Component c) {
		// Deactivating and then reactivating makes the component refresh as it would when the
		// screen is opened again.
		c.gameObject.SetActive(false);
		c.gameObject.SetActive(true);
	}

	[Fact]
	public void EliteStartShowsScoresAndChosenField () {
		Scene.New();
		EliteTargetGameData e = Scene.user.eliteTargetGameData;
		e.TotalScore = 12345; e.BestScore = 900; e.DailyBestScore = 80;
		// With season 1 unlocked, the bg02 slot is open. LockedFieldRefusesChoice shows the same
		// slot locked without it.
		Scene.user.recordData.singleSeason[1].isUnlock = true;
		EliteTargetStartInfoUI s = Scene.Make<EliteTargetStartInfoUI>(null, false);
		FriendFieldSlot[] f = Fields(s);
		s.gameObject.SetActive(true);
		// Only the total is large enough to show the thousands separator.
		Assert.Equal("12,345 900 80", string.Join(" ", s.totalScoreText.text, s.bestScoreText.text, s.dailyScoreText.text));
		Image img = f[1].GetComponent<Image>();
		Assert.Equal("bg02", img.sprite.name);
		// An unchosen field is tinted gray. Choosing it turns it white, stores its id and moves
		// the selection effect to its x.
		Assert.Equal(Color.gray, img.color);
		Assert.False(f[1].lockObj.activeSelf);
		f[1].ButtonAct_Select();
		Assert.Equal("bg02", e.bgId);
		Assert.Equal(Color.white, img.color);
		Assert.Equal(150f, s.fieldSelFxObj.localPosition.x);
		Reopen(s);
		// After a reopen the content sits at -150, which offsets the chosen slot's 150.
		Assert.Equal(-150f, s.fieldContents.localPosition.x);
	}

	[Fact]
	public void LockedFieldRefusesChoice () {
		Scene.New();
		EliteTargetStartInfoUI s = Scene.Make<EliteTargetStartInfoUI>(null, false);
		FriendFieldSlot[] f = Fields(s);
		s.gameObject.SetActive(true);
		Assert.True(f[1].lockObj.activeSelf);
		f[1].ButtonAct_Select();
		// A locked field keeps the earlier bg01 choice and stays gray.
		Assert.Equal("bg01", Scene.user.eliteTargetGameData.bgId);
		Assert.Equal(Color.gray, f[1].GetComponent<Image>().color);
	}

	[Fact]
	public void EliteScoreboardFollowsScoreAndPopsBonus () {
		Scene.New();
		GameData g = Scene.game;
		// currentShotCount 2 is shown as "3". gameContinueCount 1 turns on the second-game mark.
		g.currentShotCount = 2; g.gameContinueCount = 1;
		ScoreboardEliteTarget s = Scene.Make<ScoreboardEliteTarget>(null, false);
		// Clones the first slot to add a fourth, so four positions can be checked.
		s.scoreSlot = s.scoreSlot.Append(((GameObject)Object.Instantiate(s.scoreSlot[0].gameObject)).GetComponent<ScoreEliteSlot>()).ToArray();
		s.ScoreSlotPosition = new[] { Vector3.zero, Vector3.up * 50, Vector3.up * 100, Vector3.up * 150 };
		s.gameObject.SetActive(true);
		Assert.Equal("3", s.shotText.text);
		Assert.True(s.secondGameMarkObj.activeSelf);
		g.EliteTargetScore = 70;
		// While the board is active, setting EliteTargetScore updates both labels. After
		// deactivation, the change to 90 is not shown.
		Assert.Equal("70 70", s.scoreText.text + " " + s.bestScoreText.text);
		for (int i = 0; i < 4; i++) {
			g.currentShotCount = i;
			// One pop per shot, 0.3 s apart. The newest slot is index 3 and sits at y 0, older
			// slots sit higher (p[2] at 50, p[1] at 100), and slot 0 ends hidden.
			s.PopBonus(100, 3, 3, 1.5f, 4);
			Host.Run(0.3f);
		}
		ScoreEliteSlot[] p = s.scoreSlot;
		Assert.Equal("+1200 1.5s", p[3].scoreText.text + " " + p[3].timeText.text);
		Assert.Equal(new[] { false, true, true, true }, p.Select(x => x.gameObject.activeSelf));
		Assert.Equal(new[] { 100f, 50f, 0f }, p.Skip(1).Select(x => x.transform.localPosition.y));
		// The oldest visible slot's first child is scaled to 0.8.
		Assert.Equal(0.8f, p[1].transform.GetChild(0).localScale.x);
		Assert.True(s.comboAnchor.activeSelf);
		Assert.Equal("3", s.comboCountText.text);
		s.HideBonus();
		Assert.False(s.comboAnchor.activeSelf || p.Any(x => x.gameObject.activeSelf));
		s.gameObject.SetActive(false);
		g.EliteTargetScore = 90;
		Assert.Equal("70", s.scoreText.text);
	}

	[Fact]
	public void EliteBonusTimeBoundariesAndComboClamp () {
		Scene.New();
		ScoreEliteSlot s = Scene.Make<ScoreEliteSlot>();
		string Pop (int combo, float time) { s.Init(10, combo, time); return s.scoreText.text; }
		// The time bands change at 1 s and 2 s, and each boundary value falls into the later band:
		// 0.99 gives +100, 1 and 1.99 give +40, 2 and 2.99 give +20.
		Assert.Equal(new[] { "+100", "+40", "+40", "+20", "+20", "+50", "+10" },
			new[] { Pop(1, 0.99f), Pop(1, 1f), Pop(1, 1.99f), Pop(1, 2f), Pop(1, 2.99f), Pop(9, 3f), Pop(0, 3f) });
		// The bonus label keeps the value of 10 passed to the last Init.
		Assert.Equal("10", s.bonusText.text);
	}

	[Fact]
	public void EliteResultShowsScoresAndUploads () {
		Scene.New();
		EliteTargetGameData e = Scene.user.eliteTargetGameData;
		e.TotalScore = 10000; e.BestScore = 2000;
		Scene.game.EliteTargetScore = 1500;
		RecordUIControl rank = Scene.Make<RecordUIControl>("rankDisplay");
		ResultEliteTarget r = Scene.Make<ResultEliteTarget>();
		// The total shown is 10000 + 1500 = 11,500. The best stays 2,000 because 1500 is lower,
		// while 1500 becomes the daily best, so only the daily badge shows.
		Assert.Equal("1,500 11,500 2,000 1,500", string.Join(" ", r.scoreText.text, r.totalScoreText.text, r.bestScoreText.text, r.dailyScoreText.text));
		Assert.True(r.newDailyBestScoreObj.activeSelf);
		Assert.False(r.newAllTimeBestScoreObj.activeSelf);
		Assert.Equal(new List<int> { 3 }, ScoreUpload.Instance.uploads);
		// Opening the result also triggers exactly one upload on the rank display.
		Assert.Equal(1, rank.uploads);
		RoundEliteGameInfo i = Scene.Make<RoundEliteGameInfo>();
		// RoundEliteGameInfo shows the same updated totals once the result has run.
		Assert.Equal("11,500 2,000 1,500", string.Join(" ", i.totalScoreText.text, i.bestScoreText.text, i.dailyScoreText.text));
	}

	[Fact]
	public void FriendEnvStoresShowsAndSaves () {
		Scene.New();
		Scene.user.recordData.singleSeason[1].isUnlock = true;
		FriendEnvSelect s = Scene.Make<FriendEnvSelect>(null, false);
		FriendFieldSlot[] f = Fields(s);
		// targetTabObj gets two DCTab components, and both are expected to follow the target type.
		DCTab[] t = { Tab(s.targetTabObj), Tab(s.targetTabObj), Tab(s.targetSizeTabObj), Tab(s.windStrengthTabObj) };
		s.gameObject.SetActive(true);
		// The starting tabs are target type 0, size 1 and wind 0.
		Assert.Equal(new[] { 0, 0, 1, 0 }, t.Select(Scene.Tab));
		f[1].ButtonAct_Select();
		s.ButtonAct_TargetType(1); s.ButtonAct_TargetMoveToggle(); s.ButtonAct_TargetSize(2); s.ButtonAct_WindStrength(2);
		Assert.Equal(new[] { 1, 1, 2, 2 }, t.Select(Scene.Tab));
		Assert.True(s.targetMoveTurnObj.activeSelf);
		Assert.Equal(150f, s.fieldSelFxObj.localPosition.x);
		s.gameObject.SetActive(false);
		// The choices are read back from the saved userData file, so deactivating the screen is
		// what stores them.
		FriendGameData d = DCFileManager.Load<UserData>("userData").friendGameData;
		Assert.Equal("bg02 1 True 2 2", $"{d.bgId} {d.targetType} {d.movementFlag} {d.targetSize} {d.windStrength}");
	}

	[Fact]
	public void FriendModeSetsCountAndPreview () {
		Scene.New();
		// Selecting mode 1 sends SELECT to the title FSM and leads to "3 Players".
		Scene.Make<FriendModeSelect>().ButtonAct_Select(1);
		Assert.Contains("SELECT", Scene.title.events);
		FriendNumUI n = Scene.Make<FriendNumUI>();
		Assert.Equal("3 Players", n.friendText.text);
		Scene.game.friendVsType = 2;
		Localization.language = "English";
		// The label changes after Localization.language is set, without a reopen. friendVsType 2
		// reads as 4 players.
		Assert.Equal("4 Players", n.friendText.text);
		n.specificNum = 2;
		// specificNum replaces the friendVsType-based count once the view refreshes.
		Reopen(n);
		Assert.Equal("2 Players", n.friendText.text);
		QuickFriendView q = Scene.Make<QuickFriendView>();
		q.ButtonDown();
		// ButtonDown shows the preview for friendGameData.targetType: 0 shows the normal view and
		// 1 the animal view.
		Assert.True(q.normalTargetView.activeSelf && !q.animalTargetView.activeSelf);
		q.ButtonRelease();
		Scene.user.friendGameData.targetType = 1;
		q.ButtonDown();
		Assert.True(!q.normalTargetView.activeSelf && q.animalTargetView.activeSelf);
	}

	[Fact]
	public void FriendRoundInfoShowsASlotAPlayer () {
		Scene.New();
		RoundInfoFriend r = Scene.Make<RoundInfoFriend>();
		// At the default type, two displays show with spacing 20. Type 1 shows all three with
		// spacing 10.
		Assert.Equal(new[] { true, true, false }, r.displayObj.Select(o => o.activeSelf));
		Assert.Equal(20f, r.horLayout.spacing);
		Scene.game.friendVsType = 1;
		Reopen(r);
		Assert.True(r.displayObj.All(o => o.activeSelf));
		Assert.Equal(10f, r.horLayout.spacing);
	}

	static ResultFreind Result (params int[] scores) {
		// friendVsType is the player count minus two, so three scores give 1.
		Scene.game.friendVsType = scores.Length - 2;
		scores.CopyTo(Scene.game.friendGameScore, 0);
		ResultFreind r = Scene.Make<ResultFreind>(null, false);
		for (int i = 0; i < 3; i++)
			r.stairDisplay.stairs[i].position = Vector3.up * i;
		Scene.gop.StartupObject("ResultFreind");
		return r;
	}

	static object Ranks (ResultFreind r) {
		// Gives each player's stair y, or "-" when the player is hidden, followed by a 0/1 string
		// of the winner marks.
		return string.Join(" ", r.stairDisplay.players.Select(p => p.gameObject.activeSelf ? p.position.y.ToString() : "-"))
			+ " " + string.Join("", r.winnerMarks.Select(m => m.activeSelf ? 1 : 0));
	}

	[Fact]
	public void FriendResultRanksAndExits () {
		Scene.New();
		ResultFreind r = Result(4, 9, 2);
		Assert.Equal("4<size=12>pts</size>", r.scoreText[0].text);
		// With scores 4, 9 and 2, the 9 takes stair 0, the 4 stair 1 and the 2 stair 2. Only the
		// second player is marked.
		Assert.Equal("1 0 2 010", Ranks(r));
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		// Escape on the result sends EXITGAME to the story FSM.
		Assert.Contains("EXITGAME", Scene.story.events);
	}

	[Fact]
	public void FriendResultMarksEveryTiedWinner () {
		Scene.New();
		ResultFreind r = Result(9, 5, 9);
		// The two tied 9s share stair 0 and both get winner marks, and the 5 takes stair 1.
		Assert.Equal("0 1 0 101", Ranks(r));
		Scene.game.friendVsType = 0;
		Scene.game.friendGameScore[1] = 9;
		Reopen(r);
		// With two players at 9 and 9, the third player is hidden and both remaining players share
		// stair 0 and a mark.
		Assert.Equal("0 0 - 110", Ranks(r));
		Assert.False(r.scoreText[2].gameObject.activeSelf);
	}
}
