/*
 * Exercises in-game play UI: the menu's round text, option slots and range warning, pause routing
 * per mode, aim cancel, the persisted camera toggle, touch-driven aim start, the aim time gauge,
 * the rival's automatic shot and the simulation button. Equip equips items, recomputes the final
 * options and raises OnItemEquipChange, which is how an open menu learns of new items. Slots
 * builds five option slots with Text components. Count counts story FSM events by name. Touch
 * sends one touch at y 360 and advances a frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests {
	static void Equip (params string[] ids) {
		foreach (string id in ids) Scene.user.EquipItem(id);
		Scene.data.UpdateFinalOption();
		Scene.game.OnItemEquipChange.doAction();
	}

	static ItemOptSlot[] Slots () {
		return Enumerable.Range(0, 5).Select(i => { ItemOptSlot s = new GameObject("s").AddComponent<ItemOptSlot>(); s.optText = s.gameObject.AddComponent<Text>(); return s; }).ToArray();
	}

	static int Count (string e) { return Scene.story.events.Count(x => x == e); }

	static void Touch (float x, TouchPhase p) { Host.SetTouches(new Touch { fingerId = 0, position = new Vector2(x, 360), phase = p }); Host.Frame(); }

	[Fact]
	public void InGameMenuShowsRoundOptionsRangeAndPauses () {
		Scene.New();
		Scene.game.currentRoundNum = 1;
		Scene.game.currentTarget = new GameObject("target").transform;
		// The range warning shows 12m with aw02 and gv02, and 2m once bw02 and bs02 are also
		// equipped.
		Scene.game.currentTarget.position = new Vector3(0, 0, 62);
		Equip("aw02", "gv02");
		GameObject pause = Scene.Make<DCObject>("pauseSingle", false).gameObject;
		InGameMenu m = Scene.Make<InGameMenu>(active: false);
		m.optionSlot = Slots();
		Scene.gop.StartupObject("InGameMenu");
		Assert.Equal(0, Scene.Tab(m.infoTab));
		// Season and round both show one-based, so season 0, round 1 reads "1-2".
		Assert.Equal("ROUND 1-2", m.roundText.text);
		Assert.Equal(new[] { "Bull's-eye +2", "", "", "", "Aim time +2s" }, m.optionSlot.Select(s => s.optText.text));
		Assert.True(m.rangeOverAnchor.activeSelf);
		Assert.Equal("12m", m.rangeOverText.text);
		Equip("bw02");
		// The open menu updates on the equip event.
		Assert.Equal("Wind -1", m.optionSlot[1].optText.text);
		m.gameObject.SetActive(false);
		Equip("bs02");
		// While the menu is inactive, the equip event does not reach it, so bs02's option is
		// missing. The range text is refreshed when the menu is reactivated.
		Assert.Equal("", m.optionSlot[2].optText.text);
		m.gameObject.SetActive(true);
		Assert.Equal("2m", m.rangeOverText.text);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		// Escape opens the single-mode pause screen.
		Assert.True(pause.activeSelf);
	}

	[Fact]
	public void MenuAndCamOptionFollowModeAndBonusRound () {
		Scene.New();
		Scene.game.currentTarget = new GameObject("target").transform;
		Equip("aw03");
		InGameMenu m = Scene.Make<InGameMenu>(active: false);
		m.optionSlot = Slots();
		InGameCamOption c = Scene.Make<InGameCamOption>(active: false);
		// Each case gives a mode and round with the expected info tab and pause screen name.
		// Single round 3 and hunting round 2 show no info tab and use pauseBonus.
		foreach (var (mode, round, tab, pause) in new[] { (DCGameMode.single, 3, -1, "pauseBonus"), (DCGameMode.hunting, 2, -1, "pauseBonus"),
			(DCGameMode.hunting, 0, 2, "pauseHunting"), (DCGameMode.dual, 3, 1, "pauseDuel") }) {
			Scene.game.gameMode = mode;
			Scene.game.currentRoundNum = round;
			GameObject p = Scene.Make<DCObject>(pause, false).gameObject;
			m.gameObject.SetActive(true);
			c.gameObject.SetActive(true);
			Assert.Equal(tab, Scene.Tab(m.infoTab));
			// The camera option shows tab 0 unless the info tab is hidden.
			Assert.Equal(tab == -1 ? -1 : 0, Scene.Tab(c.camOpTab));
			// Dual mode leaves the fourth slot blank even though aw03's "Arrows +1" is equipped.
			Assert.Equal(mode == DCGameMode.dual ? "" : "Arrows +1", m.optionSlot[3].optText.text);
			m.ButtonAct_Pause();
			Assert.True(p.activeSelf);
			// Removed so that each case's pause object is the only one with that name.
			Object.DestroyImmediate(p);
			m.gameObject.SetActive(false);
			c.gameObject.SetActive(false);
		}
	}

	[Fact]
	public void EliteAndFriendMenusPauseOnBack () {
		Scene.New();
		Scene.game.gameMode = DCGameMode.elite;
		Equip("aw03", "bs02");
		GameObject pe = Scene.Make<DCObject>("pauseEliteTarget", false).gameObject, pf = Scene.Make<DCObject>("pauseFriend", false).gameObject;
		InGameMenuEliteTargetUI e = Scene.Make<InGameMenuEliteTargetUI>(active: false);
		e.optionSlot = Slots();
		Scene.Make<InGameMenuFriendUI>(active: false);
		Scene.gop.StartupObject("InGameMenuEliteTargetUI");
		// In elite mode only bs02's option is listed, and aw03's arrow option is blank.
		Assert.Equal(new[] { "", "", "Shake -1", "", "" }, e.optionSlot.Select(s => s.optText.text));
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(pe.activeSelf);
		Scene.gop.StartupObject("InGameMenuFriendUI");
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(pf.activeSelf);
	}

	[Fact]
	public void PauseCancelsOnlyAnAim () {
		Scene.New();
		Scene.story.AddState("aim");
		PauseAndAimCancel p = Scene.Make<PauseAndAimCancel>(active: false);
		p.fsm = Scene.story;
		p.gameObject.SetActive(true);
		// Enabling the component outside state "aim" sends nothing. Inside "aim" it sends CANCEL.
		Assert.Empty(Scene.story.events);
		p.gameObject.SetActive(false);
		Scene.story.SetState("aim");
		p.gameObject.SetActive(true);
		Assert.Equal(new[] { "CANCEL" }, Scene.story.events);
	}

	[Fact]
	public void CamOptionToggleHoldsAfterRestart () {
		Scene.New();
		InGameCamOption c = Scene.Make<InGameCamOption>();
		Assert.Equal(0, Scene.Tab(c.camOpTab));
		c.ButtonAct_Toggle();
		Assert.Equal(1, Scene.Tab(c.camOpTab));
		Scene.New(true);
		// The toggled tab survives the restart.
		Assert.Equal(1, Scene.Tab(Scene.Make<InGameCamOption>().camOpTab));
	}

	[Fact]
	public void HudStartsAimOnDragNotOnTap () {
		Scene.New();
		Scene.story.AddState("waitForAim");
		Scene.story.SetState("waitForAim");
		Scene.Make<TouchHandler>();
		HudUI h = Scene.Make<HudUI>();
		h.Startup(null);
		Assert.True(h.timeGauge.activeSelf);
		h.Startup("ready");
		Assert.False(h.timeGauge.activeSelf);
		Assert.True(h.windGauge.activeSelf);
		// 1 px = 10/720 world units: 3 px is a tap, 4 px a drag
		Touch(640, TouchPhase.Began);
		Touch(643, TouchPhase.Moved);
		Touch(643, TouchPhase.Ended);
		Assert.Empty(Scene.story.events);
		Host.Run(1f);
		Touch(640, TouchPhase.Began);
		Touch(644, TouchPhase.Moved);
		// A 4 px drag starts the aim once, and shotStartTime is the time of the Began frame, one
		// frameStep before now.
		Assert.Equal(1, Count("AIMSTART"));
		Assert.Equal(Time.time - Host.frameStep, Scene.game.shotStartTime, 4);
		Assert.True(h.timeGauge.activeSelf);
		// With the HUD inactive, even a 20 px drag sends no second AIMSTART.
		h.gameObject.SetActive(false);
		Touch(640, TouchPhase.Began);
		Touch(660, TouchPhase.Moved);
		Assert.Equal(1, Count("AIMSTART"));
	}

	[Fact]
	public void TimeGaugeDrainsBlinksAndFiresOnce () {
		Scene.New();
		// Quarter-second frames make the times checked below come out exact.
		Host.frameStep = 0.25f;
		Equip("gv02");
		TimeGaugeControl g = Scene.Make<TimeGaugeControl>(active: false);
		g.maxTime = 2;
		g.gaugeColor = new[] { Color.red, Color.green, Color.white };
		g.blinkAnimCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0), new Keyframe(1, 1));
		g.gameObject.SetActive(true);
		Host.Run(1f);
		// maxTime 2 plus gv02's 2 s gives 4 s, so after 1 s the fill is 3 / 4 = 0.75.
		Assert.Equal(0.75f, g.gauge.fillAmount, 4);
		Assert.Equal(0.5f, g.gauge.color.g, 4);
		Host.Run(0.5f);
		// Along blinkAnimCurve, the gauge is hidden at 1.5 s and visible again at 2 s.
		Assert.False(g.gauge.gameObject.activeSelf);
		Host.Run(0.5f);
		Assert.True(g.gauge.gameObject.activeSelf);
		Assert.Empty(Scene.story.events);
		Host.Run(4f);
		// After the time runs out, RELEASE is sent once, and the hit distance and the end time are
		// recorded.
		Assert.Equal(1, Count("RELEASE"));
		Assert.Equal(4f, Scene.game.currenHitDistance);
		Assert.Equal(3.75f, Scene.game.shotEndTime);
	}

	[Fact]
	public void RivalReleasesOnceAfterItsDelay () {
		Scene.New();
		RivalShot r = Scene.Make<RivalShot>(active: false);
		r.startInterval = 1;
		r.maxDelay = 0.5f;
		r.gameObject.SetActive(true);
		Scene.Until(() => Count("RELEASE") > 0);
		// startInterval 1 plus a random delay of up to maxDelay 0.5 puts the release roughly
		// between 1.3 s and 1.55 s.
		Assert.InRange(Time.time, 1.3f, 1.55f);
		Assert.InRange(r.gauge.value, 0.5f, 1f);
		Host.Run(2f);
		// Two more seconds pass without a second RELEASE.
		Assert.Equal(1, Count("RELEASE"));
	}

	[Fact]
	public void SimuleSetsDistanceAndStarts () {
		Scene.New();
		// The button sets the hit distance and sends SIMULESTART.
		Scene.Make<SimuleUI>().ButtonAct_Simule(2.5f);
		Assert.Equal(2.5f, Scene.game.currenHitDistance);
		Assert.Equal(new[] { "SIMULESTART" }, Scene.story.events);
	}
}
