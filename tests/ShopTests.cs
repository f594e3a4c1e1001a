/*
 * Exercises the coin shop, attendance reward, one-more-arrow refill, cloud-save load dialogue,
 * equip room and shops, and the in-game arrow shop, each in a fresh Scene world whose user starts
 * with 500 coins. The helpers build each screen inactive, fill the slot and tab fields it reads
 * while waking, then activate it. Room opens the equip room through the object provider, and EShop
 * then opens its shop on one tab. Results are checked in memory and, through Saved, in the
 * reloaded user file, which tells a change that was written from one that was only made.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ShopTests {
	static int Coins { get { return Scene.user.CoinNum; } }
	static UserData Saved () { return DCFileManager.Load<UserData>("userData"); }
	static string Arrow () { return Scene.user.GetEquippedItem(ItemType.arrow).id; }

	/// <summary>
	/// Gives a DCTab exactly n child tabs, which Scene.Tab reads before any other children, so a
	/// screen can switch between them by index.
	/// </summary>
	static void Tabs (DCTab t, int n) {
		t.tabs = new GameObject[n];
		for (int i = 0; i < n; i++)
			(t.tabs[i] = new GameObject("t" + i)).transform.SetParent(t.transform, false);
	}

	/// <summary>
	/// Presses the first button of the open dialogue and runs a frame for it to act; the tests use
	/// it to confirm.
	/// </summary>
	static void Yes () {
		Object.FindObjectOfType<Dialogue>().ButtonActSelect(0);
		Host.Frame();
	}

	static CreditBuy CoinShop () {
		// Registered first so a pending purchase has a waiting screen to show.
		Scene.Make<DCObject>("waitingScreen", false);
		CreditBuy s = Scene.Make<CreditBuy>("coinShop", false);
		foreach (ShopGoldSlot g in s.goldSlot) {
			// Each gold slot needs its activator and a two-tab button before the shop wakes; tab 1
			// is what a failed answer shows.
			g.activator = s.gameObject;
			Tabs(g.buttonTab, 2);
		}
		s.gameObject.SetActive(true);
		return s;
	}

	static EquipRoom Room () {
		Scene.Make<EquipRoomObj>("equipRoomObj"); Scene.Make<EquipShopObj>("equipShopObj"); Scene.Make<EquipRoomCamControl>("equipRoomCam");
		Tabs(Scene.Make<EquipShop>("equipShop", false).stateTab, 5);
		EquipRoom r = Scene.Make<EquipRoom>("equipRoom", false);
		// enterRoom is started through the provider, then one frame runs its start-up before the
		// tests read the room.
		Scene.gop.StartupObject("equipRoom", "enterRoom");
		Host.Frame();
		return r;
	}

	static EquipShop EShop (EquipRoom r, int tab) {
		r.ButtonAct_TabSelect(tab);
		r.ButtonAct_Shop();
		return Object.FindObjectOfType<EquipShop>();
	}

	static ItemShopInGame InShop () {
		ItemShopInGame s = Scene.Make<ItemShopInGame>(active: false);
		for (int i = 0; i < 3; i++) {
			// Slots hold aw01 to aw03 in order, each with three state tabs.
			s.itemSlot[i].itemID = "aw0" + (i + 1);
			s.itemSlot[i].activator = s.gameObject;
			Tabs(s.itemSlot[i].stateTab, 3);
		}
		s.gameObject.SetActive(true);
		return s;
	}

	static void Tap (float x) {
		// One began touch at mid-height, then a frame with no touches so the next Tap starts a new
		// touch.
		Host.SetTouches(new Touch { position = new Vector2(x, 360), phase = TouchPhase.Began });
		Host.Frame();
		Host.SetTouches();
		Host.Frame();
	}

	[Fact]
	public void CoinShopSellsGoldWhenPaid () {
		Scene.New(); CreditBuy s = CoinShop(); ShopGoldSlot g = s.goldSlot[1];
		// The open coin shop pauses time; Quit restores it to 1 once its close has run.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { "1K", "3K", "5K" }, s.goldSlot.Select(x => x.itemName.text));
		Assert.Equal("+10%", g.bonusName.text); Assert.Equal("$2.99", g.buyBtnName.text); Assert.False(s.goldSlot[0].bonusName.gameObject.activeSelf);
		PurchaseHandler.answer = 0;
		g.ButtonAct();
		Assert.True(Scene.gop.GetObject("waitingScreen").activeSelf);
		Host.Run(1f);
		Assert.False(Scene.gop.GetObject("waitingScreen").activeSelf);
		// Slot 1 sells 3,000 with a 10% bonus: 500 + 3,000 + 300 = 3,800 saved, while the toast
		// names only the 3,000.
		Assert.Equal(3800, Saved().CoinNum); Assert.Equal(new[] { "Gold + 3,000" }, Scene.Toasts());
		Assert.Contains("shop/buy coin/coin 3,000", GPAnalyticsManager.Instance.events);
		// Coins changed after the sale are saved by Quit.
		Scene.user.CoinNum = 9; s.Quit(); Host.Run(1f);
		Assert.Equal(1f, Time.timeScale); Assert.Equal(9, Saved().CoinNum);
	}

	[Fact]
	public void UnpaidPurchaseAddsNoCoinsAndRetryGrants () {
		Scene.New(); CreditBuy s = CoinShop(); ShopGoldSlot g = s.goldSlot[0];
		g.ButtonAct(); Host.Run(1f); // the stand-in's unpaid answer; the editor's free path stays shut
		Assert.Equal(500, Coins);
		// Answer -2 switches the slot button to tab 1 and adds nothing. Answer 0 then returns it
		// to tab 0 and adds slot 0's 1,000.
		PurchaseHandler.answer = -2; g.ButtonAct(); Host.Frame();
		Assert.Equal(1, Scene.Tab(g.buttonTab)); Assert.Equal(500, Coins);
		PurchaseHandler.answer = 0; g.ButtonAct(); Host.Frame();
		Assert.Equal(0, Scene.Tab(g.buttonTab)); Assert.Equal(1500, Coins);
		// With billing not inited, the purchase stops at an error message.
		BillingManager.isInited = false; g.ButtonAct();
		Assert.Equal("Billing manager Error", AndroidMessage.last.title);
	}

	[Fact]
	public void AttendanceRewardIsTakenOnce () {
		Scene.New();
		AttRewardNewMark m = Scene.Make<AttRewardNewMark>();
		AttReward a = Scene.Make<AttReward>(active: false);
		// Slots need a Button for the interactable checks, and the reward screen as activator,
		// before the screen wakes.
		foreach (AttRewardSlot x in a.slotList) {
			x.gameObject.AddComponent<Button>();
			x.activator = a.gameObject;
		}
		a.gameObject.SetActive(true);
		AttRewardSlot d = a.slotList[0];
		Assert.Equal("DAY 2", a.slotList[1].dayText.text); Assert.False(a.slotList[1].GetComponent<Button>().interactable);
		Assert.True(d.GetComponent<Button>().interactable); Assert.True(m.mark.activeSelf);
		// Taking the day 1 reward twice pays once: 500 + 50 = 550, with one toast, and the new
		// mark clears.
		d.ButtonAct_Get(); d.ButtonAct_Get();
		Assert.Equal(550, Saved().CoinNum); Assert.Equal(new[] { "Reward received!" }, Scene.Toasts());
		Assert.False(d.GetComponent<Button>().interactable); Assert.True(d.checkMarkObj.activeSelf); Assert.False(m.mark.activeSelf);
	}

	[Fact]
	public void AttendanceCountsEachNewDayOnce () {
		Scene.New();
		// Scene.New counts today's attendance once and marks its reward; moving lastAttendanceDay
		// back a day makes the next load see a new day.
		Assert.Equal(1, Scene.user.attendanceCount); Assert.True(Scene.user.attRewardGetTable[0]);
		Scene.user.lastAttendanceDay--;
		for (int i = 0; i < 2; i++) {
			// Each pass saves and rebuilds DataClass, which loads the saved user. Only the first
			// pass finds a new day, so the count reaches 2 and the second reward slot is set but
			// not the third.
			Scene.data.SaveUserData();
			Object.DestroyImmediate(Scene.data.gameObject);
			Scene.data = new GameObject("dataClass").AddComponent<DataClass>();
		}
		Assert.Equal(2, Scene.user.attendanceCount); Assert.Equal(new[] { true, true, false }, Scene.user.attRewardGetTable.Take(3));
	}

	[Fact]
	public void OneMoreArrowByCoinsOrAd () {
		Scene.New(); OneMoreArrow o = Scene.Make<OneMoreArrow>();
		// The refill costs 30 coins, and the ad button starts usable.
		Assert.Equal("30", o.refillCost.amountText.text); Assert.True(o.adButton.interactable);
		o.ButtonAct_Refill(); Host.Run(1f);
		Assert.Equal(470, Coins); Assert.Equal(new[] { "One more arrow!" }, Scene.Toasts()); Assert.False(o.gameObject.activeSelf);
		// The ad refill costs nothing. Each refill adds an arrow, bringing the count to 2, and
		// closes the screen; choosing 0 sends GAMEOVER.
		o.gameObject.SetActive(true); o.ButtonAct_AD(); Host.Run(1f);
		Assert.Equal(470, Coins); Assert.Equal(2, (int)Scene.game.PlayerRemainArrow); Assert.False(o.gameObject.activeSelf);
		o.gameObject.SetActive(true); o.ButtonActSelect(0);
		Assert.Equal(new[] { "REFILL", "REFILL", "GAMEOVER" }, Scene.story.events);
	}

	[Fact]
	public void FailedPaymentChangesNothing () {
		// With 20 coins, the refill (30), Hunter Bow (500) and aw02 (100) each open a Not enough
		// coins dialogue built from the dlg prefab.
		Scene.New(); Scene.DlgPrefab(); EquipRoom r = Room(); Scene.user.CoinNum = 20;
		Scene.Make<OneMoreArrow>().ButtonAct_Refill();
		EquipShop s = EShop(r, 1); s.ButtonAct_Next(); s.ButtonAct_Purchase();
		InShop().itemSlot[1].ButtonAct_Self();
		Assert.Equal(3, Object.FindObjectsOfType<Dialogue>().Count(d => d.titleText.text == "Not enough coins"));
		// None of the three attempts may change coins, arrows, storyboard events, purchases or
		// equipment.
		Assert.Equal(20, Coins); Assert.Equal(0, (int)Scene.game.PlayerRemainArrow); Assert.Empty(Scene.story.events);
		Assert.Empty(Scene.user.purchasedItem); Assert.Equal("bw01", Scene.user.GetEquippedItem(ItemType.bow).id); Assert.Equal("aw01", Arrow());
	}

	[Fact]
	public void CloudSaveLoadReplacesUserData () {
		// The load dialogue reads the written file as its screenshot; the test expects a sprite 4
		// wide.
		Scene.New(); string png = Path.Combine(Application.persistentDataPath, "s.png");
		File.WriteAllBytes(png, new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 4, 0, 0, 0, 2, 8, 6, 0, 0, 0, 0, 0, 0, 0 });
		UserData u = UserData.NewPlayer(); u.CoinNum = 1234; u.recordData.dualSeason[0].roundInfo[0].bestScore = 1500;
		DialogueLoad d = Scene.Make<DialogueLoad>(active: false); Tabs(d.screenLoadTab, 2); d.gameObject.SetActive(true);
		d.Init(png, u);
		// Tab 0 shows while loading and tab 1 once the screenshot is read, within 0.2 s.
		Assert.Equal(0, Scene.Tab(d.screenLoadTab)); Host.Run(.2f);
		Assert.Equal(1, Scene.Tab(d.screenLoadTab)); Assert.Equal(4f, d.screenshot.sprite.rect.width);
		// The duel best score is shown grouped (1,500), but the gold is not (1234).
		Assert.Contains("Duel</color> : 1,500", d.gameDescText.text); Assert.Equal("1234", d.goldText.text);
		// Choosing 0 makes the cloud data the live user object, saves it, and sends GB_LOAD to the
		// title state machine.
		d.ButtonActSelect(0);
		Assert.Same(u, Scene.user); Assert.Equal(1234, Saved().CoinNum); Assert.Equal(new[] { "GB_LOAD" }, Scene.title.events);
	}

	[Fact]
	public void NewerCloudSaveAsksForUpgrade () {
		// Version 5 stops loading at the version dialogue and leaves the user as it was.
		Scene.New(); UserData u = UserData.NewPlayer(); u.version = 5;
		Scene.Make<DialogueLoad>().Init("s.png", u);
		Assert.Equal("Version Error", AndroidDialog.last.title);
		// NO asks the app to quit without opening a page; YES opens the store page.
		AndroidDialog.last.Answer(AndroidDialogResult.NO); Assert.True(Host.quitRequested); Assert.Null(Host.openedURL);
		AndroidDialog.last.Answer(AndroidDialogResult.YES); Assert.StartsWith("market://", Host.openedURL);
		Assert.NotSame(u, Scene.user);
	}

	[Fact]
	public void EquipRoomTabsShowEquippedItem () {
		Scene.New(); EquipRoom r = Room();
		// Tab 1 shows the equipped bow and its first option.
		r.ButtonAct_TabSelect(1);
		Assert.Equal("Wooden Bow", r.itemNameText.text); Assert.Equal("Range 50m", r.optionSlot[0].optText.text);
		// Restarting the room shows the item name, and one frame later hides it.
		Scene.gop.StartupObject("equipRoom", "enterRoom");
		Assert.True(r.itemNameObj.activeSelf); Host.Frame(); Assert.False(r.itemNameObj.activeSelf);
		// Selecting the same tab again hides the name and clears the options.
		r.ButtonAct_TabSelect(1); r.ButtonAct_TabSelect(1);
		Assert.False(r.itemNameObj.activeSelf); Assert.Equal("", r.optionSlot[0].optText.text);
		// With no bowstring equipped, the tab shows the type label.
		Scene.user.currentEquippedItem.Remove("bs01"); r.ButtonAct_TabSelect(3);
		Assert.Equal("BOWSTRING", r.itemNameText.text);
		Scene.story.AddState("room"); Scene.story.SetState("room");
		// BackEvent returns the storyboard from the room state to idle.
		r.BackEvent();
		Assert.Equal("idle", Scene.story.ActiveStateName);
	}

	[Fact]
	public void TapOnRoomItemOpensItsShop () {
		Scene.New(); EquipRoom r = Room();
		new GameObject("es").AddComponent<EventSystem>();
		EquipRoomItemSelect i = new GameObject("stringObj").AddComponent<EquipRoomItemSelect>();
		i.gameObject.AddComponent<BoxCollider>(); i.transform.position = new Vector3(0, 0, 5);
		i.camObject = Object.FindObjectOfType<EquipRoomCamControl>().cam; i.type = ItemType.bowString;
		// A tap over UI is ignored, and one at x 100 misses the item's collider; only the centre
		// tap hits it.
		Host.pointerOverUI = true; Tap(640);
		Host.pointerOverUI = false; Tap(100);
		Assert.True(r.gameObject.activeSelf);
		Tap(640);
		// The hit closes the room, records bowString as the selected type and opens the equip
		// shop.
		Assert.False(r.gameObject.activeSelf); Assert.Equal(ItemType.bowString, Scene.game.currentItemSelectedType);
		Assert.True(Scene.gop.GetObject("equipShop").activeSelf);
	}

	[Fact]
	public void EquipShopPagesBuysAndEquips () {
		Scene.New(); EquipRoom r = Room(); EquipShop s = EShop(r, 1);
		Assert.Equal("Wooden Bow", s.itemNameText.text); Assert.Equal(1, Scene.Tab(s.stateTab)); Assert.Equal("Range 50m", s.itemOptSlot[0].optText.text);
		Assert.Equal(new[] { true, true, false }, s.dotNavigator.dotImage.Select(d => d.gameObject.activeSelf));
		s.ButtonAct_Next(); s.ButtonAct_Next(); s.ButtonAct_Prev();
		Assert.Equal("Hunter Bow", s.itemNameText.text); Assert.Equal("500", s.itemCost.amountText.text); Assert.Equal(0, Scene.Tab(s.stateTab));
		Assert.Equal("Wind -1", s.itemOptSlot[1].optText.text); Assert.False(s.saleItemDescText.gameObject.activeSelf);
		// Buying Hunter Bow spends all 500 coins, shows tab 1 and equips it in the saved file.
		s.ButtonAct_Purchase();
		Assert.Equal(0, Coins); Assert.Equal(1, Scene.Tab(s.stateTab)); Assert.Equal("bw02", Saved().currentEquippedItem.Last());
		// Equipping a bought item changes the equipment but leaves the state tab at 1.
		s.ButtonAct_Prev(); s.ButtonAct_Equip();
		Assert.Equal(1, Scene.Tab(s.stateTab)); Assert.Equal("bw01", Scene.user.GetEquippedItem(ItemType.bow).id);
		// Escape closes the shop back to the room, which then names the equipped Hunter Bow, and
		// reopening the shop starts on it.
		s.ButtonAct_Next(); s.ButtonAct_Equip(); Host.PressKey(KeyCode.Escape); Host.Frame();
		Assert.True(r.gameObject.activeSelf); Assert.False(s.gameObject.activeSelf); Assert.Equal("Hunter Bow", r.itemNameText.text);
		r.ButtonAct_Shop();
		Assert.Equal("Hunter Bow", s.itemNameText.text);
	}

	[Fact]
	public void SaleChargesSalePriceAndBoughtArrowIsNotEquipped () {
		// A dcRate of 0.5 halves the price: 100 shows as the old price, and 50 is charged, leaving
		// 450.
		Scene.New(); Scene.data.appData.dcRate = .5f; EquipShop s = EShop(Room(), 2);
		s.ButtonAct_Next();
		Assert.Equal("50", s.itemCost.amountText.text); Assert.Equal("100", s.saleItemDescText.amountText.text);
		s.ButtonAct_Purchase();
		// A bought arrow is not equipped (aw01 stays), and the slot shows tab 4.
		Assert.Equal(450, Coins); Assert.Equal("aw01", Arrow()); Assert.Equal(4, Scene.Tab(s.stateTab));
	}

	[Fact]
	public void InGameArrowShopBuysAndEquips () {
		// eq counts OnItemEquipChange calls, so one purchase must raise it exactly once.
		Scene.New(); int eq = 0; Scene.game.OnItemEquipChange.OnAction += () => eq++;
		ItemShopInGame s = InShop();
		// The open shop pauses time; with aw01 equipped, only slot 0 shows tab 1.
		Assert.Equal(0f, Time.timeScale); Assert.Equal(new[] { 1, 0, 0 }, s.itemSlot.Select(x => Scene.Tab(x.stateTab)));
		s.itemSlot[1].ButtonAct_Self();
		// Buying aw02 costs 100 and equips it at once, giving BullsShot 2 and sending BACK to the
		// storyboard.
		Assert.Equal(400, Coins); Assert.Equal("aw02", Arrow()); Assert.Equal(2, Scene.game.GetFinalOptionAmt(ItemOptionType.BullsShot));
		Assert.Equal(1, eq); Assert.Equal(new[] { "BACK" }, Scene.story.events); Assert.Equal(new[] { 0, 1, 0 }, s.itemSlot.Select(x => Scene.Tab(x.stateTab)));
		s.Quit(); Host.Run(1f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ReplacedArrowIsDroppedButDefaultKept () {
		Scene.New(); Scene.DlgPrefab(); Scene.user.purchasedItem.AddRange(new[] { "aw01", "aw03" }); ItemShopInGame s = InShop();
		// aw02 is bought and appended after the owned aw01 and aw03.
		s.itemSlot[1].ButtonAct_Self();
		Assert.Equal(new[] { "aw01", "aw03", "aw02" }, Scene.user.purchasedItem);
		// Choosing the owned aw03 while aw02 is in use asks first. Confirming equips aw03 and
		// drops aw02 from the bought list at no cost.
		s.itemSlot[2].ButtonAct_Self();
		Assert.Equal("Arrow in use", Object.FindObjectOfType<Dialogue>().titleText.text);
		Yes();
		Assert.Equal(400, Coins); Assert.Equal("aw03", Arrow()); Assert.Equal(new[] { "aw01", "aw03" }, Scene.user.purchasedItem);
		// Going back to aw01 drops aw03 as well, but aw01 stays listed.
		s.itemSlot[0].ButtonAct_Self(); Yes();
		Assert.Equal("aw01", Arrow()); Assert.Equal(new[] { "aw01" }, Scene.user.purchasedItem); Assert.Equal(400, Coins);
	}
}
