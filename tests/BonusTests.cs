/*
 * xUnit tests for the enlarger bonus dialog and timer, the elite continue dialog and the PDT
 * countdown. Each test starts with Scene.New(), builds components with Scene.Make and advances
 * time with Host.Frame or Host.Run. The assertions check coins, the saved bonus window, target
 * scale, story events, toasts and timer text. The reward video outcome is set beforehand through
 * the static RewardVideoControl.fail and ready flags.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusTests {
	/// <summary>
	/// The user data that the tests read and write, such as coins and the bonus window.
	/// </summary>
	static UserData U { get { return Scene.user; } }

	// Bonus window saved in userData, in minutes from now.
	static void Window (double start, double end) {
		// Stored as OLE Automation dates, so the tests convert back with DateTime.FromOADate to
		// compare durations.
		U.startEnlargerBonusTime = DateTime.Now.AddMinutes(start).ToOADate();
		U.endEnlargerBonusTime = DateTime.Now.AddMinutes(end).ToOADate();
	}

	/// <summary>
	/// Detects a refused purchase by finding any open Dialogue that shows the localized
	/// notEnoughCoinDesc text.
	/// </summary>
	static bool NotEnoughShown () {
		return UnityEngine.Object.FindObjectsOfType<Dialogue>().Any(d => d.messageText.text == Localization.Get("notEnoughCoinDesc"));
	}

	[Fact]
	public void EnlargerPaidGrowsTargetAndCloses () {
		Scene.New();
		Scene.story.AddState("popAD"); Scene.story.SetState("popAD");
		Scene.Make<EnlargerTimer>();
		EnlargerTimerGauge gauge = Scene.Make<EnlargerTimerGauge>();
		RoundInfoSingle single = Scene.Make<RoundInfoSingle>();
		RoundInfoHunting hunt = Scene.Make<RoundInfoHunting>();
		Transform target = new GameObject("target").AddComponent<TargetScalePerDist>().transform;
		target.position = new Vector3(0, 0, 50);
		Scene.game.currentTarget = target;
		Host.Frame();
		// With the target 50 units away, the scale is expected to be 2 before the bonus. After
		// paying it must be 3, matching the 1.5 times in the description (2 × 1.5).
		Assert.Equal(2f, target.localScale.x, 3);
		EnlargerBonusDlg dlg = Scene.Make<EnlargerBonusDlg>();
		Assert.Equal("Targets are 1.5 times larger for 10 minutes.", dlg.desc.text);
		Assert.Equal("100", dlg.enlargerCost.amountText.text);
		Assert.True(dlg.adButton.interactable);
		int coins = U.CoinNum;
		dlg.Button_CostAD();
		Assert.Equal(coins - 100, U.CoinNum);
		Assert.Equal(10, (DateTime.FromOADate(U.endEnlargerBonusTime) - DateTime.FromOADate(U.startEnlargerBonusTime)).TotalMinutes, 2);
		Assert.Equal(3f, target.localScale.x, 3);
		Assert.False(single.adBtn.activeSelf || hunt.adBtn.activeSelf);
		// Accepts either 09:59 or 10:00 because the clock may pass a second boundary between the
		// purchase and the check.
		Assert.Matches("09:59|10:00", gauge.leftTimeText.text);
		Assert.Equal("NEXT", Scene.story.events.Last());
		Host.Run(1f);
		Assert.False(dlg.gameObject.activeSelf);
		Assert.Contains("Bigger targets on!", Scene.Toasts());
		// After 1 s the dialog is closed and the toast shows. After 2.5 s more, the toast must be
		// gone.
		Host.Run(2.5f);
		Assert.Empty(Scene.Toasts());
	}

	[Fact]
	public void EnlargerShortCreditAndVideo () {
		Scene.New();
		// Keeps these objects alive across the level load so that the titleScene still has story,
		// toast and gop.
		foreach (Component c in new Component[] { Scene.gop, Scene.story, Scene.toast, Scene.toast.displayAnchor })
			UnityEngine.Object.DontDestroyOnLoad(c.gameObject);
		Application.LoadLevelAsync("titleScene");
		// LoadLevelAsync does not finish at once, so the test waits until the level name changes.
		Scene.Until(() => Application.loadedLevelName == "titleScene");
		Scene.story.AddState("popAD"); Scene.story.SetState("popAD");
		Scene.DlgPrefab();
		EnlargerTimer timer = Scene.Make<EnlargerTimer>();
		RewardVideoControl.ready = false;
		EnlargerBonusDlg dlg = Scene.Make<EnlargerBonusDlg>();
		Assert.False(dlg.adButton.interactable);
		// 99 coins is one short of the 100 cost, so the payment must be refused and the count left
		// at 99.
		U.CoinNum = 99;
		dlg.Button_CostAD();
		Assert.True(NotEnoughShown());
		Assert.Equal(99, U.CoinNum);
		RewardVideoControl.fail = true;
		// A failed video followed by BackEvent must leave the dialog open and grant no bonus.
		dlg.ButtonAct_AD();
		dlg.BackEvent();
		Host.Run(1f);
		Assert.True(dlg.gameObject.activeSelf);
		Assert.False(Scene.data.IsEnlargerBonusTime());
		RewardVideoControl.fail = false;
		dlg.ButtonAct_AD();
		Host.Run(1f);
		Assert.True(Scene.data.IsEnlargerBonusTime());
		Assert.Equal(TimerState.Updated, timer.state);
		Assert.False(dlg.gameObject.activeSelf);
		Assert.Empty(Scene.story.events);
	}

	[Fact]
	public void EnlargerTimerResumesAndSkips () {
		Scene.New();
		// The window started 4 minutes ago and ends in 6, so 4 of 10 minutes have passed. That
		// gives progress 0.4 and 6:00 or 5:59 left.
		Window(-4, 6);
		Scene.data.SaveUserData();
		// Rebuilds the scene after the save. The checks below expect the saved window to carry
		// over into the new timer.
		Scene.New(true);
		EnlargerTimer timer = Scene.Make<EnlargerTimer>();
		timer.updateInterval = 1f;
		EnlargerTimerGauge gauge = Scene.Make<EnlargerTimerGauge>();
		float p = -1;
		timer.OnTimerUpdate.OnAction += v => p = v;
		Host.Run(0.1f);
		Assert.Equal(0.4f, p, 2);
		Assert.True(gauge.timerAnchor.activeSelf && !gauge.getBonusButton.activeSelf);
		Assert.Matches("0(6:00|5:59)", gauge.leftTimeText.text);
		timer.TimeSkipTimer();
		Host.Frame();
		Assert.False(gauge.timerAnchor.activeSelf);
		Assert.True(gauge.getBonusButton.activeSelf);
		// After the skip, both saved times must be zero, so their sum is zero.
		Assert.Equal(0, U.startEnlargerBonusTime + U.endEnlargerBonusTime);
	}

	[Fact]
	public void EnlargerProgressOutsideWindow () {
		Scene.New();
		EnlargerTimer t = Scene.Make<EnlargerTimer>();
		t.StartTimer(10);
		Window(0.5, 10.5);
		Host.Run(0.2f);
		// With a 10-minute timer and a window starting in 0.5 minutes, progress is -0.5 / 10 =
		// -0.05.
		Assert.Equal(-0.05f, t.GetTimerProgress(), 2);
		Assert.Equal(TimerState.Updated, t.state);
		Window(2, 12);
		Host.Run(0.2f);
		Assert.Equal(TimerState.Complete, t.state);
		t.StartTimer(10);
		Window(-11, -1);
		Host.Run(0.2f);
		// The window ended 1 minute ago and began 11 minutes ago, so progress is 11 / 10 = 1.1.
		Assert.Equal(1.1f, t.GetTimerProgress(), 2);
		Assert.Equal(TimerState.Complete, t.state);
		Window(0.5, 10.5);
		// Reactivating after Complete must not restart the timer, even though the window is
		// current again.
		t.gameObject.SetActive(false); t.gameObject.SetActive(true);
		Assert.Equal(TimerState.Complete, t.state);
	}

	[Fact]
	public void EliteContinueTimesOut () {
		Scene.New();
		EliteContinueDlg dlg = Scene.Make<EliteContinueDlg>(null, false);
		dlg.waitDuration = 1f; dlg.startDelay = 0.5f;
		dlg.gameObject.SetActive(true);
		// After 1 s, 0.5 s of the 1 s wait has passed past the start delay, so the gauge is half
		// full. After 2 s, NEXT is sent and the dialog is hidden.
		Host.Run(1f);
		Assert.Equal(0.5f, dlg.gaugeImage.fillAmount, 1);
		Assert.Empty(Scene.story.events);
		Host.Run(1f);
		Assert.Equal(new[] { "NEXT" }, Scene.story.events);
		Assert.False(dlg.gameObject.activeSelf);
	}

	[Fact]
	public void EliteContinuePaidOrVideo () {
		Scene.New();
		EliteContinueDlg dlg = Scene.Make<EliteContinueDlg>();
		dlg.Button_CostAD();
		Assert.Equal(new[] { "CONTINUE", "NEXT" }, Scene.story.events);
		Host.Run(1f);
		Assert.False(dlg.gameObject.activeSelf);
		Assert.Contains("Continue!", Scene.Toasts());
		Scene.story.events.Clear();
		dlg.gameObject.SetActive(true);
		RewardVideoControl.fail = true;
		dlg.ButtonAct_AD();
		dlg.BackEvent();
		Assert.Empty(Scene.story.events);
		// After a failed video and BackEvent nothing happens at once. NEXT arrives only within the
		// following 6 s.
		Host.Run(6f);
		Assert.Equal(new[] { "NEXT" }, Scene.story.events);
		Scene.story.events.Clear();
		dlg.gameObject.SetActive(true);
		RewardVideoControl.fail = false;
		dlg.ButtonAct_AD();
		Host.Run(0.2f);
		Assert.Equal(new[] { "CONTINUE" }, Scene.story.events);
		// A successful video must leave the dialog comparing equal to null, meaning destroyed,
		// while the paid path only deactivated it.
		Assert.True(dlg == null);
	}

	static void SetLeft (LeftTimeToPDTUI ui, double sec) {
		// Writes the private zeroTime field so that the UI counts sec seconds from now, shifted by
		// timeDiffToPDT.
		typeof(LeftTimeToPDTUI).GetField("zeroTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ui, DateTime.Now - Scene.data.timeDiffToPDT + TimeSpan.FromSeconds(sec));
	}

	[Fact]
	public void PDTCountdownShowsLeftTime () {
		Scene.New();
		LeftTimeToPDTUI ui = Scene.Make<LeftTimeToPDTUI>();
		Host.Frame();
		DateTime pdt = TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.FindSystemTimeZoneById("America/Los_Angeles"));
		double left = (pdt.Date.AddDays(1) - pdt).TotalSeconds;
		// Folds "h:mm:ss" or "mm:ss" into seconds, multiplying by 60 before each part is added.
		double shown = ui.leftTimeText.text.Split(':').Aggregate(0.0, (a, s) => a * 60 + int.Parse(s));
		Assert.InRange(shown, left - 2, left + 1);
		// The gauge shows the elapsed part of the day; with 21600 s left, 1 - 21600 / 86400 =
		// 0.75.
		Assert.Equal(1 - left / 86400, ui.leftTimeGauge.localScale.x, 3);
	}

	[Fact]
	public void PDTFormatAtOneHour () {
		Scene.New();
		LeftTimeToPDTUI ui = Scene.Make<LeftTimeToPDTUI>();
		// 3600.5 s shows 1:00:00, 3599.5 s shows 59:59 and 59.8 s shows 00:59. So fractions are
		// dropped, hours are omitted below an hour, and minutes keep two digits.
		SetLeft(ui, 3600.5);
		Host.Frame();
		Assert.Equal("1:00:00", ui.leftTimeText.text);
		SetLeft(ui, 3599.5);
		Host.Frame();
		Assert.Equal("59:59", ui.leftTimeText.text);
		SetLeft(ui, 59.8);
		Host.Frame();
		Assert.Equal("00:59", ui.leftTimeText.text);
	}
}
