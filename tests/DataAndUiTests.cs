/*
 * Drives the game's data model and its dialogue and UI components through a scripted scene host,
 * and checks the fields, texts and active flags that result. Each test first calls Scene.New() to
 * reset shared state. It then changes GameData, UserData or a newly made component. Host.Frame and
 * Host.Run move time forward so that deferred destroys, closings and count animations can finish
 * before the assertions read them. Cost builds the DCCost values used both for spending checks and
 * for dialogue price labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataAndUiTests {
	static DCCost Cost (DCCostType t, int n) { return new DCCost { type = t, amount = n }; }

	[Fact]
	public void ScoringShotsSetsAndAnimals () {
		Scene.New();
		GameData g = Scene.game; ScoreData p = g.playerData; int n = 0;
		// Counts how often OnScoreChange is raised. The count is later checked as 4, after three
		// SetScore calls, one UpdateAllSetTotalScore and one ResetScore.
		p.OnScoreChange.OnAction += () => n++;
		// The third shot is made after isBonusStarted is set, so slot 2 is scored while the bonus
		// is on. Slot 3 is never shot and reads back -1.
		p.SetScore(0.02f); p.SetScore(0.37f); p.isBonusStarted = true; p.SetScore(1.5f);
		Assert.Equal(new[] { 12, 7, 1, -1 }, Enumerable.Range(0, 4).Select(i => p.GetScore(i, 12)));
		// 20 is 12 + 7 + 1. The unshot slot's -1 is not counted.
		Assert.Equal(20, p.GetTotalScore(12));
		p.UpdateAllSetTotalScore(); p.ResetScore(3);
		// After UpdateAllSetTotalScore and ResetScore(3), the set total stays at 20 while the
		// current total drops back to 0.
		Assert.Equal(new[] { 20, 1, 0, 4 }, new[] { (int)p.allSetTotalScore, (int)p.bullsEyeCount, p.GetTotalScore(), n });
		Assert.Equal(30, g.GetFinalScore());
		// Passing true also clears the accumulated set total and bullsEyeCount, which the next
		// line checks as a zero sum.
		p.ResetScore(3, true);
		Assert.Equal(0, p.allSetTotalScore + p.bullsEyeCount);
		ScoreAnimalData a = g.playerAnimalData;
		// The expected total 22 is 14 + 8. GetScore(1) reads 9, not the 8 that was passed, because
		// the second shot was made with the bonus on.
		a.SetScore(14); a.isBonusStarted = true; a.SetScore(8);
		Assert.Equal(new[] { 9, 22, 1 }, new[] { a.GetScore(1), a.GetTotalScore(), (int)g.currentHuntingRound.lastBullseyeCount });
	}

	[Fact]
	public void SeasonRoundsScoreAndWind () {
		Scene.New();
		RecordData rec = Scene.user.recordData; List<SingleSeasonData> s = rec.singleSeason;
		// A fresh record has four rounds in season 0. Only season 0 and its round 0 start
		// unlocked.
		Assert.Equal(4, s[0].roundInfo.Count);
		Assert.True(s[0].isUnlock && s[0].roundInfo[0].isUnlock && !s[0].roundInfo[1].isUnlock && !s[1].isUnlock);
		s[0].roundInfo[0].bestScore = 60; s[0].roundInfo[2].bestScore = 75; s[1].roundInfo[0].bestScore = 5;
		// 135 is 60 + 75. Rounds 1 and 3 were left untouched and add nothing.
		Assert.Equal(135, s[0].GetSeasonScore());
		// 140 is season 0's 135 plus season 1's 5.
		Assert.Equal(140, rec.GetSingleAllSasonScore());
		// Draws the wind twenty times with the same argument, so the range and sign checks cover
		// many random results.
		float[] w = Enumerable.Range(0, 20).Select(i => s[1].GetWindStrength(3)).ToArray();
		// Every sample must have a magnitude from 2 to 4 and sit on a 0.1 step. For example 3.2
		// passes and 3.25 fails.
		Assert.All(w, x => Assert.True(Math.Abs(x) >= 2 && Math.Abs(x) <= 4 && Math.Abs(x * 10 - Math.Round(x * 10)) < 1e-3));
		// Both signs must appear among the twenty draws.
		Assert.True(w.Any(x => x < 0) && w.Any(x => x > 0));
	}

	[Fact]
	public void UserDataSurvivesRestart () {
		Scene.New();
		UserData u = Scene.user;
		// Sets coins, an owned item, an equipped item and two record fields, so each can be
		// checked after the save and reload.
		u.CoinNum = 321; u.purchasedItem.Add("aw02"); u.EquipItem("aw02");
		u.recordData.singleSeason[0].roundInfo[1].isUnlock = true; u.recordData.singleSeason[0].roundInfo[0].bestScore = 55;
		Scene.data.SaveUserData();
		// The values read below must come from what SaveUserData wrote before this restart.
		Scene.New(true);
		u = Scene.user;
		Assert.Equal(321, u.CoinNum);
		Assert.Equal("aw02", u.GetEquippedItem(ItemType.arrow).id);
		Assert.True(u.recordData.singleSeason[0].roundInfo[1].isUnlock);
		// Only round 0's best score of 55 was set, so the total across all seasons equals it.
		Assert.Equal(55, u.recordData.GetSingleAllSasonScore());
		Assert.Equal(1, u.attendanceCount);
	}

	[Fact]
	public void ConsumeCostRefusesUnpaid () {
		Scene.New();
		UserData u = Scene.user;
		// With the starting balance of 500, a cost of 501 gold is refused. The dia cost and the
		// notAvailable cost are refused as well. Because || stops at the first true, any wrongly
		// accepted cost ends the chain early and fails the assertion.
		Assert.False(u.ConsumeCost(Cost(DCCostType.gold, 501)) || u.ConsumeCost(Cost(DCCostType.dia, 1)) || u.ConsumeCost(Cost(DCCostType.notAvailable, 0)));
		// None of the refused calls deducted any coins.
		Assert.Equal(500, u.CoinNum);
		// A cost equal to the whole balance is accepted and leaves 0.
		Assert.True(u.ConsumeCost(Cost(DCCostType.gold, 500)));
		Assert.Equal(0, u.CoinNum);
	}

	[Fact]
	public void EquipReplacesTypeAndSumsOptions () {
		Scene.New();
		UserData u = Scene.user;
		// UpdateFinalOption has to run after the equips, before any final option is read.
		u.EquipItem("aw03"); u.EquipItem("qv02"); Scene.data.UpdateFinalOption();
		Assert.Equal(new[] { 1, 2, 0 }, new[] { "aw03", "aw01", "aw02" }.Select(u.GetCurrentItemState));
		// The count stays at 6 after two equips, so each equip replaces the item of its own type
		// instead of adding one.
		Assert.Equal(6, u.currentEquippedItem.Count);
		Assert.Equal(2, Scene.game.GetFinalOptionAmt(ItemOptionType.ExtendArrow));
		Assert.Equal(50, Scene.game.GetFinalOptionAmt(ItemOptionType.Range));
		// An option that no equipped item provides comes back as null, not as an entry with amount
		// 0.
		Assert.Null(Scene.game.GetFinalOption(ItemOptionType.WindDecrease));
	}

	[Fact]
	public void RoundUnlockAtSeasonEnd () {
		Scene.New();
		GameData g = Scene.game; SingleSeasonData s = Scene.user.recordData.singleSeason[1];
		// Round 3 is the last of season 0's four rounds, so unlocking past it opens season 1 and
		// its round 0.
		g.gameMode = DCGameMode.single; g.currentRoundNum = 3;
		Assert.True(g.TryUnlockNextRound());
		Assert.True(s.isUnlock && s.roundInfo[0].isUnlock);
		// Inside season 1, neither round 0 nor round 3 unlocks anything, so both calls return
		// false.
		g.currentSeasonNum = 1; g.currentRoundNum = 0;
		Assert.False(g.TryUnlockNextRound() || s.roundInfo[1].isUnlock);
		g.currentRoundNum = 3;
		Assert.False(g.TryUnlockNextRound());
	}

	[Fact]
	public void DualSetWinner () {
		Scene.New();
		GameData g = Scene.game;
		g.playerData.SetScore(0.3f); g.rivalData.SetScore(0.3f);
		// Equal first shots tie and give 0. The player's 0.01 shot then gives 1, and the rival's
		// two further shots give 2.
		Assert.Equal(0, g.GetDualSetWinner());
		g.playerData.SetScore(0.01f);
		Assert.Equal(1, g.GetDualSetWinner());
		g.rivalData.SetScore(0.01f); g.rivalData.SetScore(0.8f);
		Assert.Equal(2, g.GetDualSetWinner());
	}

	[Fact]
	public void DialogueAndCostChoice () {
		Scene.New();
		int got = -1;
		Dialogue d = Scene.Make<Dialogue>();
		// The empty no label hides the no button, and the non-null sprite keeps the icon shown.
		d.Init("T", new Sprite(), "M", "Yes", "", o => got = o);
		Assert.Equal(new[] { "T", "M", "Yes" }, new[] { d.titleText.text, d.messageText.text, d.yesText.text });
		Assert.True(d.yesBtn.activeSelf && !d.noBtn.activeSelf && d.iconImage.gameObject.activeSelf);
		// Host.Frame lets the deferred destroy run, after which d compares equal to null under
		// Unity's object equality.
		d.ButtonActSelect(1); Host.Frame();
		Assert.True(got == 1 && d == null);
		d = Scene.Make<Dialogue>();
		// Once QuitObject has run on the dialogue, a later ButtonActSelect no longer destroys it.
		Scene.gop.QuitObject(d.gameObject); d.ButtonActSelect(0); Host.Frame();
		Assert.True(d != null);
		DialogueCost c = Scene.Make<DialogueCost>();
		// A null icon hides the icon image. The cost amount is printed as plain digits.
		c.Init("T", null, "M", "Y", "N", Cost(DCCostType.gold, 300), o => got = o);
		Assert.True(c.costControl.amountText.text == "300" && !c.iconImage.gameObject.activeSelf);
		Scene.gop.QuitObject(c.gameObject);
		c.ButtonActSelect(0); Host.Frame();
		Assert.True(got == 1 && c != null);
	}

	[Fact]
	public void DialogueItemSimpleUnlock () {
		Scene.New();
		int got = -1;
		DialogueItemUse d = Scene.Make<DialogueItemUse>();
		d.Init("T", null, ItemOriginalData.dict["bw02"], "M", "Y", "N", Cost(DCCostType.gold, 5), o => got = o);
		// The option slots fill in order, and the unused third slot is left empty.
		Assert.Equal(new[] { "Range 60m", "Wind -1", "" }, d.itemOptSlot.Select(s => s.optText.text));
		DialogueSimple s = Scene.Make<DialogueSimple>();
		// Init with true keeps the dialogue alive after a choice. With the default, it is gone
		// only after Host.Run(1f), not after a single frame.
		s.Init(o => got = o, true); s.ButtonActSelect(2); Host.Frame();
		Assert.True(got == 2 && s != null);
		s.Init(o => got = o); s.ButtonActSelect(1); Host.Run(1f);
		Assert.True(got == 1 && s == null);
		DialogueUnlock u = Scene.Make<DialogueUnlock>();
		u.Init("T", null, BGOriginalData.dict["bg02"].unlockCondition, o => got = o);
		// A priced condition shows the unlock button and the current balance. The 1000 cost is
		// formatted with N0, matching the label.
		Assert.True(u.unlockBtnObject.activeSelf && u.currentCreditObject.activeSelf && u.costControl.amountText.text == 1000.ToString("N0"));
		Assert.Equal("Unlock single season 2 to open this field.", u.messageText.text);
		// A free condition hides both the unlock button and the balance, and choosing 1 then
		// closes the dialogue.
		u.Init("T", null, new UnlockCondition { unlockCost = Cost(DCCostType.free, 0) }, o => got = o);
		Assert.False(u.unlockBtnObject.activeSelf || u.currentCreditObject.activeSelf);
		u.ButtonActSelect(1); Host.Frame();
		Assert.True(got == 1 && u == null);
	}

	[Fact]
	public void NotEnoughCreditOpensShop () {
		Scene.New();
		Scene.DlgPrefab();
		GameObject anchor = new GameObject("anchor") { tag = "UIAnchor" };
		// Both targets start inactive, so whichever one becomes active shows which screen the
		// dialogue opened.
		GameObject shop = Scene.Make<DCObject>("coinShop", false).gameObject, credit = Scene.Make<DCObject>("credit", false).gameObject;
		NotEnoughCredit.PopNotEnoughDig(Cost(DCCostType.gold, 10));
		// The dialogue is looked up under the UIAnchor-tagged object, so that object has to exist
		// before PopNotEnoughDig is called.
		Dialogue d = anchor.GetComponentInChildren<Dialogue>();
		Assert.Equal("Not enough coins", d.titleText.text);
		d.ButtonActSelect(0); Host.Frame();
		// For gold, choosing 0 opens coinShop and leaves credit closed. The dia case below opens
		// credit instead.
		Assert.True(shop.activeSelf && !credit.activeSelf);
		NotEnoughCredit.PopNotEnoughDig(Cost(DCCostType.dia, 10));
		anchor.GetComponentInChildren<Dialogue>().ButtonActSelect(0);
		Assert.True(credit.activeSelf);
	}

	[Fact]
	public void CoverForDelayShowsAndGoes () {
		Scene.New();
		CoverForDelay a = Scene.Make<CoverForDelay>(), b = Scene.Make<CoverForDelay>();
		a.Init("wait");
		Assert.Equal("wait", a.msgText.text);
		// Two covers exist, and one DestroyCover call removes both after one frame.
		CoverForDelay.DestroyCover(); Host.Frame();
		Assert.True(a == null && b == null);
	}

	[Fact]
	public void DotNaviagtorShowsDots () {
		Scene.New();
		DotNaviagtor d = Scene.Make<DotNaviagtor>();
		d.highlightColor = Color.red;
		// The first argument sets how many dots show and the second sets which one takes
		// highlightColor, as the two assertions check.
		d.UpdateDot(2, 1);
		Assert.Equal(new[] { true, true, false }, d.dotImage.Select(i => i.gameObject.activeSelf));
		Assert.True(d.dotImage[1].color == Color.red && d.dotImage[0].color != Color.red);
	}

	[Fact]
	public void CreditSlotFollowsCoins () {
		Scene.New();
		// Made inactive so the credit Text can be added first. While the slot is active the label
		// follows CoinNum, and once it is deactivated the label keeps its last value.
		CreditSlot c = Scene.Make<CreditSlot>(null, false);
		Text t = Scene.Find(c, "credit").AddComponent<Text>();
		c.gameObject.SetActive(true);
		Assert.Equal("500", t.text);
		Scene.user.CoinNum = 700;
		Assert.Equal("700", t.text);
		c.gameObject.SetActive(false); Scene.user.CoinNum = 5;
		Assert.Equal("700", t.text);
	}

	[Fact]
	public void DragToAimReadyShowsFinger () {
		Scene.New();
		DragToAimUI d = Scene.Make<DragToAimUI>(null, false);
		// The startup argument "ready" shows the finger animation and "go" hides it.
		Scene.gop.StartupObject("DragToAimUI", "ready");
		Assert.True(d.fingerAnimObj.activeSelf);
		Scene.gop.StartupObject("DragToAimUI", "go");
		Assert.False(d.fingerAnimObj.activeSelf);
	}

	[Fact]
	public void BackKeyReachesNewestScreen () {
		Scene.New();
		BackEventAct a = Scene.Make<BackEventAct>("a", false), b = Scene.Make<BackEventAct>("b", false);
		a.eventName = b.eventName = "BACK";
		// b is started after a, so the first Escape reaches only b. After b quits, the next Escape
		// goes to a.
		Scene.gop.StartupObject("a"); Scene.gop.StartupObject("b");
		Host.PressKey(KeyCode.Escape); Host.Frame();
		Assert.True(b.fsmObj.events.Count == 1 && a.fsmObj.events.Count == 0);
		Scene.gop.QuitObject("b");
		Host.PressKey(KeyCode.Escape); Host.Frame();
		Assert.True(b.fsmObj.events.Count == 1 && a.fsmObj.events.Count == 1);
	}

	[Fact]
	public void DCAnimationStepsAndStop () {
		Scene.New();
		GameObject go = new GameObject("a"); List<long> v = new List<long>(); bool done = false;
		// Counts from 0 to 100 in 5 steps over 1 s. 100 / 4 = 25 per step, giving 0, 25, 50, 75,
		// 100.
		DCAnimation.AddCountAnim(go, 0, 100, 5, 1f, x => v.Add(x), () => done = true, false);
		Host.Run(0.5f);
		Assert.False(done);
		Host.Run(0.6f);
		Assert.True(done);
		Assert.Equal(new long[] { 0, 25, 50, 75, 100 }, v);
		DCAnimation.AddCountAnim(go, 0, 9, 3, 1f, x => v.Add(x), () => done = false, false);
		// Stopping at 0.5 s leaves done true, so this animation's finish callback, which would set
		// it false, never runs. Only one more value is recorded, bringing the list to 6.
		Host.Run(0.5f); DCAnimation.Stop(go); Host.Run(1f);
		Assert.True(done && v.Count == 6);
	}

	[Fact]
	public void DCTabMinusOneHidesAll () {
		Scene.New();
		DCTab t = Scene.Make<DCTab>();
		t.TabSelect(1);
		Assert.Equal(1, Scene.Tab(t));
		// TabSelect(-1) leaves no tab selected.
		t.TabSelect(-1);
		Assert.Equal(-1, Scene.Tab(t));
	}

	[Fact]
	public void RankBlockTiesAndCircularMod () {
		Scene.New();
		// Ties share a rank and no rank is skipped: both 9s get 0, 5 gets 1 and 2 gets 2.
		Assert.Equal(new[] { 1, 0, 0, 2 }, DCUtility.GetRankBlock(new[] { 5, 9, 9, 2 }));
		// Negative values wrap into the range 0 to 4: -1 becomes 4, -5 becomes 0 and 7 becomes 2.
		Assert.Equal(new[] { 4, 0, 2 }, new[] { -1, -5, 7 }.Select(x => DCUtility.CircularModInt(x, 5)));
	}
}
